/*
 * Writes plain-text index files into a folder for a Fascicolo: one listing its HaCon tables and
 * one listing its localities. Each public method goes through InvokeGenerator, which connects
 * TSFAccessManager, creates the static gateway, runs the matching Impl method by delegate and
 * disconnects afterwards, on success or failure. The Impl methods check the folder, delete any old
 * file, query the gateway and append one line per record. _gateway is only usable between the
 * connect and disconnect inside InvokeGenerator.
 */
using System;
using System.Collections.Generic;
using ReportFramework.Utils;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization;
using System.IO;
using System.Linq;



namespace Velberel.TrainTable.Model.HaCon
{
	public class HaConGenerator
	{
        /// <summary>
        /// Replaced by InvokeGenerator before each run; the Impl methods read it, so they depend on
        /// being called through InvokeGenerator.
        /// </summary>
        private static FascicleGateway _gateway;

        public static void GenerateTablesFileIndex(Fascicolo fascicle, string folder)
        {
            GenerateTablesFileIndex(fascicle, folder, "tables.txt");
        }

		public static void GenerateTablesFileIndex(Fascicolo fascicle, string folder, string fileName)
		{
            InvokeGenerator(new Action<Fascicolo, string, string>(GenerateTablesFileIndexImpl), fascicle, folder, fileName);
		}

        public static void GenerateLocalitiesFileIndex(Fascicolo fascicle, string folder)
        {
            GenerateLocalitiesFileIndex(fascicle, folder, "bahnhof_tables.txt");
        }

        public static void GenerateLocalitiesFileIndex(Fascicolo fascicle, string folder, string fileName)
        {
            InvokeGenerator(new Action<Fascicolo, string, string>(GenerateLocalitiesFileIndexImpl), fascicle, folder, fileName);
        }

        /// <summary>
        /// DynamicInvoke wraps an exception thrown by the target in TargetInvocationException, so
        /// callers receive that type with the Impl's exception as inner exception; the result is
        /// null here because both targets are Actions.
        /// </summary>
        private static object InvokeGenerator( Delegate generatorMathod, params object[] args)
        {

            TSFAccessManager.Instance.ConnectToShell();
            _gateway = new FascicleGateway(TSFAccessManager.Instance);

            try 
	        {
                return generatorMathod.DynamicInvoke(args);
	        }
	        catch (Exception ex)
	        {
                throw ex;
	        }
	        finally
	        {
                // Runs on both paths so the shell connection is released after every generation.
                TSFAccessManager.Instance.Disconnect();
	        }
        }

        private static void GenerateTablesFileIndexImpl(Fascicolo fascicle, string folder, string fileName)
        {
            String fullFileName = Path.Combine(folder, fileName);
            //Controllo che la destionazione esista
            if (!Directory.Exists(folder))
            {
                // No directory is created; a missing folder stops the run before any file is
                // touched.
                throw new Exception(String.Format("La cartella di destinazione {0} non esiste", folder));
            }

            // Lines are appended below, so without this delete a rerun would add to the old file's
            // content.
            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }

            try
            {
                GatewayResult haconTablesResult = _gateway.GetHaconTables(fascicle.Id, fascicle.Version, fascicle.GraphicVersion);

                // Sorted by GROUPINDEX, then TABLENUMBER with NaturalSortComparer, then
                // DIRACRONYM; the casts require GROUPINDEX to be decimal and the other two
                // strings.
                List<DataRecord> haconTables = haconTablesResult
                    .GetRecords()
                    .OrderBy(x => (Decimal)x["GROUPINDEX"])
                    .ThenBy(x => (String)x["TABLENUMBER"], new NaturalSortComparer<string>())
                    .ThenBy(x => (String)x["DIRACRONYM"])
                    .ToList();

                // Rewrapped so the sorted list can be walked with MoveNext and GetData.
                haconTablesResult = new GatewayResult(haconTables);

                while (haconTablesResult.MoveNext())
                {
                    String printNumber = (String)haconTablesResult.GetData("PRINTNUMBER");
                    String dirAcronym = (String)haconTablesResult.GetData("DIRACRONYM");
                    String printName = (String)haconTablesResult.GetData("PRINTNAME");

                    // Fills %TNUM% and %TDIR% in the fascicle's format; for example format
                    // "T%TNUM%_%TDIR%" with print number 12 and acronym N gives "T12_N.PDF".
                    String fascicleFormat = fascicle.PDFTableNameFormat.Replace("%TNUM%", printNumber);
                    fascicleFormat = fascicleFormat.Replace("%TDIR%", dirAcronym) + ".PDF";

                    // Line layout is number_acronym|print name|PDF name, for example
                    // "12_N|Name|T12_N.PDF".
                    String line = String.Format("{0}_{1}|{2}|{3}", printNumber, dirAcronym, printName, fascicleFormat);

                    File.AppendAllText(fullFileName, line + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // Any failure is rewrapped with the original as inner exception; lines already
                // appended stay in the file.
                throw new Exception(String.Format("Errore nella generazione del file Indice Quadri HaCoN a causa di: {0}", ex.Message), ex);
            }
        }

        private static void GenerateLocalitiesFileIndexImpl(Fascicolo fascicle, string folder, string fileName)
        {
            String fullFileName = Path.Combine(folder, fileName);
            //Controllo che la destionazione esista
            if (!Directory.Exists(folder))
            {
                throw new Exception(String.Format("La cartella di destinazione {0} non esiste", folder));
            }

            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }

            try
            {
                // Unlike the tables query, no graphic version is passed, and lines are written in
                // the order the gateway returns the records.
                GatewayResult haconLocalities = _gateway.GetHaconLocalities(fascicle.Id, fascicle.Version);

                while (haconLocalities.MoveNext())
                {
                    String locality = (String)haconLocalities.GetData("LOCALITY");

                    File.AppendAllText(fullFileName, locality + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Errore nella generazione del file Indice Località HaCoN a causa di: {0}", ex.Message), ex);
            }
        }
	}
}
