using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    public class AdatTests
    {
        [Fact]
        public void Config_Set_utan_Get_az_uj_erteket_adja()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Assert.Equal("", new Config().Get(db, "RendelesEleje", ""));
            new Config().Set(db, "RendelesEleje", "", "Kedves 'Pest'!");
            new Config().Set(db, "RendelesEleje", "", "Szia!");
            Assert.Equal("Szia!", new Config().Get(db, "RendelesEleje", ""));
            Assert.Single(db.dataSet.Tables["config"].Select("nev = 'RendelesEleje'"));
        }
    }
}
