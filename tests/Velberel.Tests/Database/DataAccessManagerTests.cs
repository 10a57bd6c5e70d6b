using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OracleClient;
using Velberel.Data;
using Xunit;

namespace Velberel.Tests.Database
{
    /// <summary>
    /// The data layer (004) over the Oracle client stand-in, against the sample database that
    /// Velberel.TrainTable.Data/sql/setup.sh loads.
    /// </summary>
    [Collection("Session")]
    public class DataAccessManagerTests : IDisposable
    {
        private readonly DataAccessManager _dam = new DataAccessManager();

        public DataAccessManagerTests()
        {
            Assert.True(_dam.Connect(ConfigurationManager.AppSettings["DEVConnectionString"],
                ConfigurationManager.AppSettings["DEVConnectionUser"], ConfigurationManager.AppSettings["DEVConnectionPwd"]));
        }

        public void Dispose()
        {
            _dam.Dispose();
        }

        private List<DataRecord> Club(decimal id)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBEURO_BY_ID");
            proc.AddParameter(new OracleParameter("p_IDCLUB", id));
            return proc.Execute("tcursor");
        }

        private void InsertClub(decimal id, string locality)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_INSERT");
            proc.AddParameter(new OracleParameter("p_IDCLUB", id));
            proc.AddParameter(new OracleParameter("p_LOCALITY", locality));
            proc.AddParameter(new OracleParameter("p_DESCRIPTION", DBNull.Value));
            proc.ExecuteNonQuery();
        }

        [Fact]
        public void AFunctionCursorYieldsItsRowsWithOracleColumnNamesAndTypes()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_BY_ID");
            proc.AddParameter(new OracleParameter("p_IDTABLE", OracleType.Number) { Value = 3m });

            List<DataRecord> rows = proc.Execute("tcursor");

            DataRecord row = Assert.Single(rows);
            Assert.Equal(3m, row["IDTABLE"]);
            Assert.Equal("2", row.GetField<string>("TABLENUMBER"));
            Assert.Equal("Going", row.GetField<string>("DIRDESCRIPTION"));
            Assert.Equal(16, ((byte[])row["PUUID"]).Length);
        }

        [Fact]
        public void APlainQueryCountsAsADecimalUnderItsUpperCaseAlias()
        {
            List<DataRecord> rows = _dam.Execute("SELECT COUNT(*) AS TRAINS FROM PRV_TRAINTABLE WHERE IDTABLE = 1");

            Assert.Equal(3m, rows[0].GetField<decimal>("TRAINS"));
        }

        [Fact]
        public void AFailingProcedureInATransactionIsRolledBackWithTheWritesBeforeIt()
        {
            _dam.BeginTransaction();
            InsertClub(900m, "Brescia");
            Assert.Equal("Brescia", Assert.Single(Club(900m))["LOCALITY"]);

            Exception error = Assert.ThrowsAny<Exception>(() => InsertClub(900m, "Brescia"));
            Assert.IsType<OracleException>(error.InnerException);
            Assert.Contains("duplicate key", error.Message);

            Assert.True(_dam.Rollback());
            Assert.False(_dam.IsOpenTransaction());
            Assert.Empty(Club(900m));
        }

        [Fact]
        public void AProcedureOnAClosedConnectionOpensItAgain()
        {
            _dam.Disconnect();
            Assert.False(_dam.IsOpenConnection());

            Assert.Equal("Milano Centrale", Assert.Single(Club(1m))["LOCALITY"]);
            Assert.True(_dam.IsOpenConnection());
        }

        [Fact]
        public void AWrongPasswordFailsToConnect()
        {
            var dam = new DataAccessManager();

            Exception error = Assert.ThrowsAny<Exception>(() => dam.Connect(
                ConfigurationManager.AppSettings["DEVConnectionString"], ConfigurationManager.AppSettings["DEVConnectionUser"], "wrong"));

            Assert.StartsWith("Unable to open connection", error.Message);
            Assert.IsType<OracleException>(error.InnerException);
            Assert.False(dam.IsOpenConnection());
        }
    }
}
