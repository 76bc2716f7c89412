using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace SyreDex.Tests
{
    public class ScratchTests
    {
        private readonly ITestOutputHelper output;
        public ScratchTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Scratch()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                ValidationResult r = new ValidationResult();
                foreach (ValidationSection s in new[] { ValidationSection.TSI_SYSTEMS, ValidationSection.PELVANIX_DEVICES, ValidationSection.GPI_INPUT_CONFIGURATION, ValidationSection.GPI_OUTPUT_CONFIGURATION, ValidationSection.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION })
                    TestForm.Call(form, "ValidateSection", s, r);
                foreach (var e in r.GetErrorList()) output.WriteLine(e._errSection + " " + e._errPage + " " + e._errRowIdx + " " + e._errColIdx + " " + e._reason);
                output.WriteLine("count " + r.GetErrorList().Count);
            }
            finally { TestForm.Stop(form); }
        }
    }
}
