using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model;
using Velberel.Utils.Sort;
using Xunit;

namespace Velberel.Tests.Model
{
    public class RuleTests
    {
        [Fact]
        public void SortsTrainKeysAndBoardsByTheirNumbers()
        {
            List<string> keys = new List<string> { "2104 corsa 2", "100", "R 12", "99", "2104", "10" };
            keys.Sort(new NumberStringSortComparer<string>());
            Assert.Equal(new[] { "10", "99", "100", "2104", "2104 corsa 2", "R 12" }, keys);

            List<Quadro> boards = new List<Quadro>
            {
                new Quadro { Number = "10" },
                new Quadro { Number = "2", TableDirection = TableDirection.Return },
                new Quadro { Number = "10B" },
                new Quadro { Number = "2" }
            };
            boards.Sort(new Quadro.NaturalTableComparer<Quadro>());
            Assert.Equal(new[] { "2A", "2R", "10A", "10BA" }, boards.Select(b => b.Number + b.TableDirectionString));
        }

        private class Procedure : BaseGateway
        {
            private readonly IStoredProcedure _proc = new StoredProcedure(null, "PRV_SP_TEST");

            public Procedure() : base(null)
            {
            }

            public object Bool(bool? value)
            {
                AddStoredParameterBool(_proc, "p_FLAG", value);
                return ((IDataParameter)_proc.Parameters[_proc.Parameters.Count - 1]).Value;
            }

            public object Date(DateTime? value)
            {
                AddStoredParameterDate(_proc, "p_DATE", value);
                return ((IDataParameter)_proc.Parameters[_proc.Parameters.Count - 1]).Value;
            }
        }

        [Fact]
        public void PassesFlagsAsOneOrZeroAndDatesAsYearMonthDay()
        {
            Procedure proc = new Procedure();
            Assert.Equal("1", proc.Bool(true));
            Assert.Equal("0", proc.Bool(false));
            Assert.Equal(DBNull.Value, proc.Bool(null));
            Assert.Equal("20250309", proc.Date(new DateTime(2025, 3, 9, 23, 59, 0)));
            Assert.Equal(DBNull.Value, proc.Date(null));
        }

        [Fact]
        public void CollectsThePropertiesMappedUnderANameAndThoseWithoutOne()
        {
            ClubEurostarPageInfo page = new ClubEurostarPageInfo();
            page.GenerateMapping();

            Assert.Equal(new[] { "Title" }, page.Mapping["CLUBEUROSTAR_TITLE"].Select(p => ((PropertyInfo)p).Name));
            Assert.Equal(3, page.Mapping[""].Length);
            Assert.Null(page.Mapping["NOTHING"]);
            // The properties without a name (the fonts) always come along
            Assert.Equal(new[] { "DescriptionFont", "LocalityFont", "StartPageNumber", "TitleColor", "TitleFont" },
                page.GetMappingProperties(new List<string> { "PageNumber", "TitleColor", "NOTHING" }).Select(p => p.Name).OrderBy(n => n));
        }
    }
}
