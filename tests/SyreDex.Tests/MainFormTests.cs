using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyreDex.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartingTheMainFormCreatesTheTablesAndSession()
        {
            using (frmMain form = new frmMain())
            {
                form.Show();
                Application.DoEvents();
                Assert.Same(form, frmMain.mainFormControl);
                Assert.NotNull(Tables.interfaceDevice4212List);
                Assert.NotNull(TSISystemList.tsiSystemList);
                Assert.NotNull(form.uniqueIDPKTables);
                Assert.Equal(GPIOutputCfg.HardcodedControlStyleList.Length, GPIOutputCfg.controlStyleList.Count);
            }
        }
    }
}
