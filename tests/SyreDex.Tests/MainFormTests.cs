/*
 * Checks that starting the main form registers it as frmMain.mainFormControl and creates the
 * static tables, the key tables and the session, with the control style list taken from the
 * hardcoded one; the assembly attribute turns off parallel test runs because the tests share
 * static state.
 */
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
            frmMain form = TestForm.Start();
            try
            {
                Assert.Same(form, frmMain.mainFormControl);
                Assert.NotNull(Tables.interfaceDevice4212List);
                Assert.NotNull(TSISystemList.tsiSystemList);
                Assert.NotNull(form.uniqueIDPKTables);
                Assert.NotNull(TestForm.Get<Session>(form, "session"));
                Assert.Equal(GPIOutputCfg.HardcodedControlStyleList.Length, GPIOutputCfg.controlStyleList.Count);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }
    }
}
