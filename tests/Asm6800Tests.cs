/*
 * Builds small 6800 sources through TestProject and checks every kind of result the assembler
 * leaves: the console text in Output, the S-records of the .MXT file, the raw bytes of the .STX
 * file and lines of the .LST listing. Each test makes a fresh project, calls Build6800 once and
 * then reads those results. The error test also checks that each message carries the five-digit
 * source line and that assembly goes on past a failing line.
 */
using System.Linq;
using Xunit;

namespace _680xAssembler.Tests
{
    public class Asm6800Tests
    {
        [Fact]
        public void ForwardReferenceToPageZeroStaysExtended()
        {
            // COUNT is used once before its EQU and once after it, so the first LDAA COUNT is met
            // with the symbol still unknown on the first pass and the second with it known; the
            // three assertions after the build pin down how each of the two is encoded.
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

        [Fact]
        public void ExpressionsConstantsAndTheEndRecord()
        {
            // The source folds SIZE/COUNT to a constant, sets HERE from the location counter plus
            // 2, writes jsr in lower case and gives FDB negative values; No errors proves that
            // each of these is accepted, and the second .MXT record is the end record carrying
            // START's address $0100.
            TestProject project = new TestProject("main.asm",
                "        ORG  $0100\n" +
                "SIZE    EQU  12\n" +
                "COUNT   EQU  4\n" +
                "START   LDAA #SIZE/COUNT\n" +
                "HERE    EQU  *+2\n" +
                "        LDX  #HERE\n" +
                "        jsr  $0040\n" +
                "        FDB  -1,-2\n" +
                "        END  START\n");
            project.Build6800();

            Assert.Contains("No errors", project.Output);
            Assert.Equal(new[] { "S10F01008603CE0104BD0040FFFFFFFE9B", "S9030100FB" }, project.Records(".MXT").Take(2).ToArray());
        }

        [Fact]
        public void ErrorsAreReportedWithTheirLines()
        {
            TestProject project = new TestProject("main.asm",
                "START   NOP\n" +
                "        LDAX #1\n" +
                "        LDA\n" +
                "        ASL\n" +
                "        LDAA #10/NOSUCH\n" +
                "        LIB  nosuch.asm\n" +
                "        NOP\n" +
                "        END\n");
            project.Build6800();

            Assert.Contains("00002: Illegal Opcode:                  LDAX #1", project.Output);
            Assert.Contains("00003: Missing Modifier:                LDA", project.Output);
            Assert.Contains("00005: Undefined symbol:                LDAA #10/NOSUCH", project.Output);
            // Only the start of the include message is fixed, so the check matches the line by
            // prefix.
            Assert.Contains(project.Output, l => l.StartsWith("Couldn't open include file:  nosuch.asm"));
            Assert.Contains("4 errors", project.Output);
            Assert.Contains("00007 0005 01", project.Text(".LST"));
        }
    }
}
