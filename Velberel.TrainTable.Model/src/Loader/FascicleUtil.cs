/*
 * Decides whether a table and the opposite-direction table that follows it can be compressed into
 * one, and performs that merge. Every check aligns two ordered locality sequences with the same
 * two-pointer walk. Equal stops advance both sides together. On a mismatch, the walk first looks
 * further ahead in the first sequence for the second's current stop, then ahead in the second for
 * the first's, and gives up when neither is found. CheckForCompression runs this walk on database
 * rows keyed by IDLOCALITY, while the Quadro overload of CompressionMerge runs it on loaded
 * localities keyed by name and type and pads both tables in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Activators;

namespace Velberel.TrainTable.Model.Loader
{
    /// <summary>
    /// Classe di utilità per i fascicoli
    /// 
    /// </summary>
    public class FascicleUtil
    {
         /// <summary>
        ///  Metodo di utilità del metodo CheckCompression
        /// </summary>
        /// <param name="a"></param>
        /// <param name="startIndex"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private static int CompressionIndexOfItem(DataRecord[] a, int startIndex, DataRecord item)
        {
            // Linear search from startIndex onward by IDLOCALITY. It returns -1 when nothing
            // matches, including when startIndex is already past the end.
            for (int i = startIndex; i < a.Length; i++)
            {
                if (a[i]["IDLOCALITY"].Equals(item["IDLOCALITY"]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Metodo di utilità del metodo CheckCompression e CompressionMerge
        /// </summary>
        /// <param name="a"></param>
        /// <param name="startIndex"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private static int CompressionIndexOfItem(TrenoLocalita[] a, int startIndex, TrenoLocalita item)
        {
            for (int i = startIndex; i < a.Length; i++)
            {
                // Localities match when both Name and Type are equal; no id is compared here.
                if (a[i].Name.Equals(item.Name) && a[i].Type.Equals(item.Type))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// verifica se il merge di due tabelle ha senso
        /// </summary>
        /// <param name="a">tabella inferiore</param>
        /// <param name="b">tabella superiore</param>
        private static bool CompressionCanMerge(DataRecord[] a, DataRecord[] b)
        {
            // Returns false only when, at some mismatch, neither side holds the other's current
            // stop further on; stops skipped on either side are accepted. For example, with a =
            // [1,2,3] and b = [1,3], 1 matches, then 2 differs from 3, 3 is found at a[2], the
            // walk resumes there and ends true. With a = [1,2] and b = [3,4], it fails at the
            // first step.
            int i = 0;
            int j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (a[i]["IDLOCALITY"].Equals(b[j]["IDLOCALITY"]))
                {
                    i++;
                    j++;
                }
                else
                {
                    int tmp = CompressionIndexOfItem(a, i + 1, b[j]);
                    if (tmp == -1)
                    {
                        // j takes the look-ahead result directly, so -1 here means the two sides
                        // cannot be aligned.
                        j = CompressionIndexOfItem(b, j + 1, a[i]);
                        if (j == -1)
                        {
                            return false;//non ci dovrebbero essere True ritornati che hanno un merge sbagliato
                        }
                    }
                    else
                    {
                        i = tmp;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Builds the union of both ordered sequences with the same walk. Shared stops are taken
        /// once from a, stops skipped on either side are copied in their own order, and whatever
        /// remains of a or b afterwards is appended. For a = [1,3] and b = [1,4,3] the result is
        /// [1,4,3]. Null is returned exactly where CompressionCanMerge would return false.
        /// </summary>
        public static List<DataRecord> CompressionMerge(DataRecord[] a, DataRecord[] b)
        {
            List<DataRecord> res = new List<DataRecord>();
            int i = 0;
            int j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (a[i]["IDLOCALITY"].Equals(b[j]["IDLOCALITY"]))
                {
                    res.Add(a[i]);
                    i++;
                    j++;
                }
                else
                {
                    int tmp = CompressionIndexOfItem(a, i + 1, b[j]);
                    if (tmp == -1)
                    {
                        tmp = CompressionIndexOfItem(b, j + 1, a[i]);
                        if (tmp == -1)
                        {
                            return null;//non ci dovrebbero essere True ritornati che hanno un merge sbagliato
                        }
                        // The stops from b[j] up to the match of a[i] exist only in b, so they are
                        // emitted before the walk resumes at that match.
                        for (int k = j; k < tmp; k++)
                        {
                            res.Add(b[k]);
                        }
                        j = tmp;

                    }
                    else
                    {
                        for (int k = i; k < tmp; k++)
                        {
                            res.Add(a[k]);
                        }

                        i = tmp;
                    }
                }
            }
            // At most one of these tails is non-empty, because the walk stops as soon as either
            // side is exhausted.
            while (i < a.Length)
            {
                res.Add(a[i]);
                i++;
            }
            while (j < b.Length)
            {
                res.Add(b[j]);
                j++;
            }
            return res;
        }

        /// <summary>
        /// verifica se una lista di Quadri si possono comprimere o meno
        /// </summary>
        /// <param name="fascicle"></param>
        /// <param name="table">quadro da verificare</param>
        /// <returns></returns>
        public static bool CheckForCompression(Fascicolo fascicle, Quadro table, DataAccessManager dam, int maxTrainCount, int mergeDiffLocalityNumber)
        {
            // Compression is refused unless all of these hold: the next table has the same number
            // and a different direction, the given table is not the return one, and rows exist for
            // both directions. In addition, the locality counts must differ by at most
            // mergeDiffLocalityNumber, the summed train counts must stay within maxTrainCount, and
            // the two stop sequences must align.
            TableGateway tableGateway = new TableGateway(dam);
            Quadro reversedTable = null;

            //trova il treno associato con la direzione contraria
            if (fascicle.GetNexTableWithoutIncrementCursor(dam, out reversedTable))
            {
                // The table after this one must carry the same number and the other direction to
                // count as its counterpart.
                if (reversedTable.Number != table.Number)
                {
                    return false;
                }

                if (reversedTable.TableDirection.Equals(table.TableDirection))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }



            GatewayResult result = tableGateway.GetCompressionInfo(table.Number, fascicle.Id, fascicle.Version);

            List<DataRecord> dataList = result.GetRecords();

            if (table.TableDirection == TableDirection.Return)
            {
                return false;//i treni di ritorno non possono essere compressi con quelli di andata
            }
            if (dataList.Count == 0)
            {
                return false;
            }
            // Direction 1 rows are sorted by ascending INCREMENTAL and direction 2 rows by
            // descending INCREMENTAL, so the return sequence is reversed to run the same way as
            // the outbound one.
            DataRecord[] arrTable = dataList.Where(p =>(decimal)p["IDDIRECTION"] == 1).OrderBy(p => p["INCREMENTAL"]).ToArray();
            if (arrTable.Length == 0)
            {
                return false;
            }
            DataRecord[] arrReverseTable = dataList.Where(p => (decimal)p["IDDIRECTION"] == 2).OrderByDescending(p => p["INCREMENTAL"]).ToArray();
            if (arrReverseTable.Length == 0)
            {
                return false;
            }
            // Example: 10 outbound and 12 return stops with a limit of 3 differ by 2 and pass.
            if (Math.Abs(arrTable.Length - arrReverseTable.Length) > mergeDiffLocalityNumber)
            {
                return false;
            }
            // TRAINCOUNT is read only from the first row of each direction. For example, 8 plus 7
            // trains against a limit of 14 refuses compression.
            decimal tmp = (decimal)arrTable[0]["TRAINCOUNT"] + (decimal)arrReverseTable[0]["TRAINCOUNT"];
            if (tmp > maxTrainCount)
            {
                return false;
            }

            // With equal lengths, a position-by-position match is accepted at once. Any differing
            // position falls back to the full alignment walk, which runs again for later
            // mismatches and gives the same outcome.
            if (arrTable.Length - arrReverseTable.Length == 0)//è solo un controllo in più
            {
                for (int i = 0; i < arrTable.Length; i++)
                {
                    if (!arrTable[i]["IDLOCALITY"].Equals(arrReverseTable[i]["IDLOCALITY"]))
                    {
                        if (!CompressionCanMerge(arrTable, arrReverseTable))
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (!CompressionCanMerge(arrTable, arrReverseTable))
                {
                    return false;
                }
            }





            return true;
        }



        /// <summary>
        /// Merges in place. It reverses the return table's localities and each of its trains' times
        /// so both tables run the same way. It then pads each side with the stops only the other
        /// has, inserting a placeholder time into every train at the same position so times stay
        /// aligned with localities. Returns false when some stop cannot be aligned, and changes
        /// made before that point are kept.
        /// </summary>
        public static bool CompressionMerge(Quadro table, Quadro reversedTable)
        {
            // This snapshot is taken before any insertion, so i and tmp keep indexing the original
            // localities while table.Localities grows.
            TrenoLocalita[] tableArr = table.Localities.ToArray();
            reversedTable.Localities = new List<TrenoLocalita>(reversedTable.Localities.ToArray().Reverse().ToArray());
            reversedTable.TrainTables.ForEach(trainTable => trainTable.TrainTimes.Reverse());
            TrenoLocalita[] reverseArr = reversedTable.Localities.ToArray();
            // One placeholder instance with value "." is inserted into every gap of every train,
            // so a change to it shows in all of them.
            Orario nullTime = (Orario)ObjectActivator.CreateInstance(typeof(Orario));
            nullTime.Value = ".";


            // traslTimes counts the stops inserted into table so far. So i + traslTimes is where
            // tableArr[i] now sits, and because both locality lists are kept in step, it is also
            // the matching position in the reversed table.
            int i = 0, j = 0, traslTimes = 0;
            while (i < tableArr.Length && j < reverseArr.Length)
            {
                if (tableArr[i].Name.Equals(reverseArr[j].Name) && tableArr[i].Type.Equals(reverseArr[j].Type))
                {
                    i++;
                    j++;
                }
                else
                {
                    int tmp = CompressionIndexOfItem(tableArr, i + 1, reverseArr[j]);
                    if (tmp == -1)
                    {
                        tmp = CompressionIndexOfItem(reverseArr, j + 1, tableArr[i]);
                        if (tmp == -1)
                        {
                            return false;//non ci dovrebbero essere True ritornati che hanno un merge sbagliato
                        }
                        int insertIndex = i + traslTimes;
                        for (int k = j; k < tmp; k++)
                        {
                            TrenoLocalita tmpLocality = (TrenoLocalita)ObjectActivator.CreateInstance(typeof(TrenoLocalita));
                            tmpLocality = (TrenoLocalita)reverseArr[k].Clone();
                            tmpLocality.KmVisible = false;
                            // ApSymbol is cloned before being blanked, so the blanking acts on a
                            // separate Simbolo and not on one the clone may share with
                            // reverseArr[k]. The copied stop also has its km hidden.
                            tmpLocality.ApSymbol = (Simbolo)tmpLocality.ApSymbol.Clone();
                            tmpLocality.ApSymbol.Symbol = String.Empty;
                            table.Localities.Insert(insertIndex, tmpLocality);
                            table.TrainTables.ForEach(delegate(TrenoQuadro trainTable)
                            {
                                trainTable.TrainTimes.Insert(insertIndex, nullTime);
                            });
                            traslTimes++;
                            insertIndex++;
                        }
                        j = tmp;
                    }
                    else
                    {
                        // Stops that only the outbound table has are copied into the return table.
                        // traslTimes is not advanced here because table itself does not grow.
                        int insertIndex = i + traslTimes;
                        for (int k = i; k < tmp; k++)
                        {
                            TrenoLocalita tmpLocality = (TrenoLocalita)ObjectActivator.CreateInstance(typeof(TrenoLocalita));
                            tmpLocality = (TrenoLocalita)tableArr[k].Clone();
                           
                            reversedTable.Localities.Insert(insertIndex, tmpLocality);
                            reversedTable.TrainTables.ForEach(delegate(TrenoQuadro trainTable)
                            {
                                trainTable.TrainTimes.Insert(insertIndex, nullTime);
                            });
                            insertIndex++;
                        }

                        i = tmp;
                    }
                }
            }
            // After the walk, only one of the two tail loops can run. Leftover outbound stops go
            // to the end of the return table, and their placeholder times are appended rather than
            // inserted.
            int reverseInsertIndex = i + traslTimes;
            while (i < tableArr.Length)
            {
                reversedTable.Localities.Insert(reverseInsertIndex, (TrenoLocalita)tableArr[i].Clone());
                reversedTable.TrainTables.ForEach(delegate(TrenoQuadro trainTable)
                {
                    trainTable.TrainTimes.Add(nullTime);
                });
                i++;
                reverseInsertIndex++;
            }
            int tableInsertIndex = i + traslTimes;
            // Leftover return stops go to the end of table, copied with km hidden and symbol blank
            // as in the main walk.
            while (j < reverseArr.Length)
            {
                TrenoLocalita trailingLocality = (TrenoLocalita)reverseArr[j].Clone();
                trailingLocality.KmVisible = false;
                trailingLocality.ApSymbol = (Simbolo)trailingLocality.ApSymbol.Clone();
                trailingLocality.ApSymbol.Symbol = String.Empty;
                table.Localities.Insert(tableInsertIndex, trailingLocality);
                table.TrainTables.ForEach(delegate(TrenoQuadro trainTable)
                {
                    trainTable.TrainTimes.Add(nullTime);
                });
                j++;
                tableInsertIndex++;
            }

            return true;
        }
    }
}
