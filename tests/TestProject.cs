/*
 * Sets up a throwaway project for the tests. The constructor creates a uniquely named temporary
 * folder, writes each name and source pair into it, and lists every non-.lib file in prog.mak.
 * Path2, Text, Bytes and Records locate and read the prog.* outputs a build leaves beside the
 * .mak, and S1Data pulls the code bytes out of the .MXT S-records. Build6800 and Build6809 run an
 * assembler directly and collect its LineOut lines in Output. Test parallelization is disabled for
 * the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _680xAssembler.Tests
{
    /// <summary>
    /// A project in a fresh temporary folder: source files, the .mak that lists them, and the
    /// Output tab lines an assembler wrote while building it.
    /// </summary>
    class TestProject
    {
        public string Folder;
        public string MakeFile;
        public List<string> Output = new List<string>();

        /// <summary>
        /// Arguments come as name and source pairs. An odd count makes namesAndSources[i + 1] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public TestProject(params string[] namesAndSources)
        {
            Folder = Path.Combine(Path.GetTempPath(), "asm" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            MakeFile = Path.Combine(Folder, "prog.mak");
            List<string> files = new List<string>();
            for (int i = 0; i < namesAndSources.Length; i += 2)
            {
                string file = Path.Combine(Folder, namesAndSources[i]);
                File.WriteAllText(file, namesAndSources[i + 1]);
                // .lib files are written to disk but left out of the .mak, so a build reaches them
                // only through LIB lines.
                if (!namesAndSources[i].EndsWith(".lib"))
                    files.Add(file);
            }
            // The paths are joined by newlines and followed by a trailing newline, so with no
            // source files the .mak holds a single newline.
            File.WriteAllText(MakeFile, string.Join("\n", files) + "\n");
        }

        public string Path2(string extension)
        {
            return Path.Combine(Folder, "prog" + extension);
        }

        public string Text(string extension)
        {
            return File.ReadAllText(Path2(extension));
        }

        public byte[] Bytes(string extension)
        {
            return File.ReadAllBytes(Path2(extension));
        }

        public string[] Records(string extension)
        {
            // Removing empty entries drops the empty piece after the final newline.
            return Text(extension).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Builds with Asm6800 as frmMain's Project > Build does.
        /// </summary>
        public void Build6800()
        {
            // stopBuild is static and is cleared first, so an earlier Stop Build cannot abort this
            // build.
            frmMain.stopBuild = false;
            Asm6800 asm6800 = new Asm6800();
            asm6800.common.LineOut += Output.Add;
            asm6800.common.sizeOfBinBlocks = 128;
            asm6800.Compile(MakeFile, true, true, false, true, new List<string>());
        }

        /// <summary>
        /// Builds with Asm6809 as frmMain's Project > Build does.
        /// </summary>
        public void Build6809(bool listing = true, bool symbols = true, bool os9 = false, bool whimsical = false, int blockSize = 128)
        {
            frmMain.stopBuild = false;
            Asm6809 assembler = new Asm6809();
            assembler.common.LineOut += Output.Add;
            assembler.common.listing = listing;
            assembler.common.bin = true;
            assembler.common.obj = true;
            assembler.common.syms = symbols;
            assembler.common.uc_only = false;
            assembler.common.sourceIsFromWhimsical = whimsical;
            assembler.common.sizeOfBinBlocks = blockSize;
            assembler.Compile(MakeFile, true, false, false, false, listing,
                os9 ? 1 : 0, !symbols, false, 60, 132, 0, whimsical, new List<string>());
        }

        /// <summary>
        /// The data bytes of every S1 record, in order.
        /// </summary>
        public List<byte> S1Data()
        {
            List<byte> data = new List<byte>();
            foreach (string record in Records(".MXT").Where(r => r.StartsWith("S1")))
            {
                // Characters 2 and 3 hold the count, which covers two address bytes, the data and
                // one checksum byte. The data is therefore count - 3 bytes starting at character
                // 8: 'S1050100864231' gives 86 and 42.
                int count = Convert.ToInt32(record.Substring(2, 2), 16);
                for (int i = 0; i < count - 3; i++)
                    data.Add(Convert.ToByte(record.Substring(8 + i * 2, 2), 16));
            }
            return data;
        }
    }
}
