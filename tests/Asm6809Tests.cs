/*
 * Drives Asm6809 through TestProject builds and checks emitted bytes, binary blocks, S-records, an
 * OS-9 module and error messages. Most tests go through Assemble, which puts ORG $1000 in front of
 * the body, builds without listing or symbol files and returns only the data bytes of the S1
 * records, so an expected string starts at the first instruction. Bytes turns a space-separated
 * hex string into the array to compare. One test reads the private opctbl array and FindOpCode
 * method by reflection, and the OS-9 test recomputes the header parity and module CRC itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace _680xAssembler.Tests
{
    public class Asm6809Tests
    {
        /* assembles body at $1000 and returns the S1 data bytes */
        private static byte[] Assemble(string body, List<string> output = null)
        {
            TestProject project = new TestProject("main.asm", "        ORG   $1000\n" + body);
            project.Build6809(listing: false, symbols: false);
            if (output != null)
                output.AddRange(project.Output);
            return project.S1Data().ToArray();
        }

        private static byte[] Bytes(string hex)
        {
            // Each token between single spaces must be one hex byte; a doubled space gives an
            // empty token, on which Convert.ToByte throws.
            return hex.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        [Fact]
        public void EveryMnemonicIsFoundInTheSortedTable()
        {
            Asm6809 assembler = new Asm6809();
            // Each entry's name, lower-cased, must lead FindOpCode back to that same index, so a
            // duplicate name or an entry the search cannot reach fails here.
            Array table = (Array)typeof(Asm6809).GetField("opctbl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(assembler);
            MethodInfo find = typeof(Asm6809).GetMethod("FindOpCode", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < table.Length; i++)
            {
                object entry = table.GetValue(i);
                string name = (string)entry.GetType().GetField("opc").GetValue(entry);
                Assert.Equal(i, find.Invoke(assembler, new object[] { name.ToLower() }));
            }
        }

        [Fact]
        public void IndexedPostbyteForms()
        {
            // RMB 200 reserves space that S1Data leaves out, so the bytes after it follow straight
            // on in the expected string, while FAR still lies 200 bytes further on for the PCR
            // forms.
            byte[] code = Assemble(
                "  LDA ,X\n  LDA 5,X\n  LDA -16,Y\n  LDA 100,U\n  LDA 1000,S\n  LDA A,X\n  LDA B,Y\n  LDA D,U\n" +
                "  LDA ,X+\n  LDA ,X++\n  LDA ,-X\n  LDA ,--X\n  LDA [,X]\n  LDA [5,X]\n  LDA [,Y++]\n  LDA [$1234]\n" +
                "HERE LEAX HERE,PCR\n  LEAY FAR,PCR\n  LDA [HERE,PCR]\n  RMB 200\nFAR RTS\n");
            Assert.Equal(Bytes(
                "A6 84 A6 05 A6 30 A6 C8 64 A6 E9 03 E8 A6 86 A6 A5 A6 CB " +
                "A6 80 A6 81 A6 82 A6 83 A6 94 A6 98 05 A6 B1 A6 9F 12 34 " +
                "30 8C FD 31 8D 00 CB A6 9C F6 39"), code);
        }

        [Fact]
        public void DirectOnlyForKnownValuesInTheDirectPage()
        {
            // Lines before SETDP $12 use direct page zero and lines after it use $12; the < and >
            // prefixes force the two forms, and LATER is used before its EQU, so its value is
            // still unknown on the first pass.
            byte[] code = Assemble(
                "  LDA $20\n  LDA >$20\n  LDA <$1234\n  LDA $1234\n  SETDP $12\n  LDA $1234\n  LDA $20\n" +
                "  LDA LATER\n  CLR $12FF\n  JSR $1280\nLATER EQU $1200\n");
            Assert.Equal(Bytes("96 20 B6 00 20 96 34 B6 12 34 96 34 B6 00 20 B6 12 00 0F FF 9D 80"), code);
        }

        [Fact]
        public void ShortAndLongBranches()
        {
            List<string> output = new List<string>();
            byte[] code = Assemble("BACK BRA BACK\n  BSR NEXT\nNEXT LBRA BACK\n  LBNE BACK\n  BEQ FAR\n  RMB 200\nFAR RTS\n", output);
            Assert.Equal(Bytes("20 FE 8D 00 16 FF F9 10 26 FF F5 27 C8 39"), code);
            Assert.Contains("00006: Out of range:              BEQ FAR", output);
        }

        [Fact]
        public void RegisterListsAndPairs()
        {
            byte[] code = Assemble("  PSHS A,B,X,PC\n  PULS CC,D,DP,U\n  PSHU Y,S\n  TFR A,B\n  EXG X,Y\n  TFR D,PC\n  TFR CC,DP\n  ANDCC #$FE\n  CWAI #$EF\n");
            Assert.Equal(Bytes("34 96 35 4F 36 60 1F 89 1E 12 1F 05 1F AB 1C FE 3C EF"), code);
        }

        /// <summary>
        /// With blockSize 4, the six FCB bytes at $100 split into blocks of 4 and 2; RMB 2 then
        /// starts a new block, because FCB 7 lands at $108, which is $100 plus six bytes plus the
        /// two reserved. The .MXT records break at that gap but ignore the block size.
        /// </summary>
        [Fact]
        public void BinaryBlocksKeepTheSizeAndBreakAtGaps()
        {
            TestProject project = new TestProject("main.asm", "  ORG $100\n  FCB 1,2,3,4,5,6\n  RMB 2\n  FCB 7\n  END $100\n");
            project.Build6809(blockSize: 4);
            Assert.Equal(Bytes("02 01 00 04 01 02 03 04 02 01 04 02 05 06 02 01 08 01 07 16 01 00"), project.Bytes(".STX"));
            Assert.Equal(new[] { "S1090100010203040506E0", "S104010807EB" }, project.Records(".MXT").Take(2).ToArray());
        }

        [Fact]
        public void ErrorsNameTheSourceLine()
        {
            List<string> output = new List<string>();
            Assemble("  LDA MISSING\nTWICE RTS\nTWICE NOP\n  LDA 5,Q\nVALUE SET 1\nVALUE SET 2\n  ORG\n  LDAX #1\n", output);
            Assert.Contains("00002: Undefined symbol:          LDA MISSING", output);
            Assert.Contains("00004: Multiply defined symbol: TWICE NOP", output);
            Assert.Contains("00005: Illegal Operator:          LDA 5,Q", output);
            Assert.Contains("00009: Illegal Opcode:            LDAX #1", output);
            Assert.Contains("4 errors", output);
        }

        [Fact]
        public void Os9ModuleHasHeaderParityAndCrc()
        {
            TestProject project = new TestProject("main.asm",
                "         ORG   0\n" +
                "         MOD   EOM,NAME,$11,$81,ENTRY,SIZE\n" +
                "STACK    RMB   200\n" +
                "SIZE     EQU   .\n" +
                "NAME     FCS   /Hi/\n" +
                "ENTRY    OS9   $06\n" +
                "         EMOD\n" +
                "EOM      EQU   *\n");
            project.Build6809(os9: true);

            byte[] module = project.Bytes(".MOD");
            // Byte 8 of the header is skipped here because the parity loop below checks it.
            Assert.Equal(Bytes("87 CD 00 15 00 0D 11 81"), module.Take(8).ToArray());
            Assert.Equal(Bytes("00 0F 00 C8 C8 E9 10 3F 06"), module.Skip(9).Take(9).ToArray());
            // The XOR of header bytes 0 to 8 must be 0xFF, so byte 8 complements the XOR of the
            // first eight.
            byte parity = 0;
            foreach (byte b in module.Take(9))
                parity ^= b;
            Assert.Equal(0xFF, parity);
            int crc = 0xFFFFFF;
            foreach (byte b in module)
            {
                // Each byte goes into the top 8 of 24 bits and is shifted out one bit at a time;
                // when a bit carries into bit 24, 0x800063 is XORed in. Over the whole module,
                // stored CRC included, the result must be 0x800FE3.
                crc ^= b << 16;
                for (int i = 0; i < 8; i++)
                {
                    crc <<= 1;
                    if ((crc & 0x1000000) != 0)
                        crc ^= 0x800063;
                }
                crc &= 0xFFFFFF;
            }
            Assert.Equal(0x800FE3, crc);
            // The .MOD file must hold exactly the bytes that the S1 records carry.
            Assert.Equal(module, project.S1Data().ToArray());
            Assert.Contains("0000 87 CD 00 15 00 0D 11", project.Text(".LST"));
        }

        [Fact]
        public void WhimsicalLabelsEndInAColon()
        {
            string source = "    ORG $10\n    start: NOP\n    BRA start\n";
            TestProject on = new TestProject("main.asm", source);
            on.Build6809(listing: false, symbols: false, whimsical: true);
            Assert.Equal(Bytes("12 20 FD"), on.S1Data().ToArray());

            TestProject off = new TestProject("main.asm", source);
            off.Build6809(listing: false, symbols: false, whimsical: false);
            Assert.Contains("00003: Undefined symbol:            BRA start", off.Output);
        }
    }
}
