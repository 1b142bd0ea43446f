using System.Linq;
using Xunit;

namespace _680xAssembler.Tests
{
    public class Asm6800Tests
    {
        [Fact]
        public void ForwardReferenceToPageZeroStaysExtended()
        {
            TestProject project = new TestProject("main.asm",
                "        ORG  $0100\n" +
                "BACK    LDAA COUNT\n" +
                "        STAA $20\n" +
                "        BRA  BACK\n" +
                "COUNT   EQU  $50\n" +
                "        LDAA COUNT\n" +
                "        END  BACK\n");
            project.Build6800();

            Assert.Contains("No errors", project.Output);
            Assert.Equal("S10C0100B60050972020F9965036", project.Records(".MXT")[0]);
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x09, 0xB6, 0x00, 0x50, 0x97, 0x20, 0x20, 0xF9, 0x96, 0x50, 0x16, 0x01, 0x00 }, project.Bytes(".STX"));
            Assert.Contains("00006 0107 96 50", project.Text(".LST"));
        }
    }
}
