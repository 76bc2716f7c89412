using System;
using System.Windows.Forms;

namespace SyreDex
{
    // File > Validate Configuration
    public partial class frmMain
    {
        private void validateConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        public ValidationResult ValidateGPIOutput(GPIOutputCfg output)
        {
            return new ValidationResult();
        }

        public void SessionValidationNavigate(ValidationResult result, int row)
        {
        }
    }
}
