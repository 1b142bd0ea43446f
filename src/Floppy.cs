/*
 * Declares byte-per-field holders for volume data and for directory entries, plus an empty Floppy
 * class. Counts wider than a byte are split into Hi and Lo bytes. Nothing here fills or reads
 * these fields.
 */
namespace _680xAssembler
{
    class RAW_SIR
    {
        public byte cVolumeNumberHi;
        public byte cVolumeNumberLo;
        public byte cFirstUserTrack;
        public byte cFirstUserSector;
        public byte cLastUserTrack;
        public byte cLastUserSector;
        public byte cTotalSectorsHi;
        public byte cTotalSectorsLo;
        public byte cMonth;
        public byte cDay;
        public byte cYear;
        public byte cMaxTrack;
        public byte cMaxSector;
        /// <summary>
        /// The volume label is held as 11 raw bytes.
        /// </summary>
        public byte[] caVolumeLabel = new byte[11];
    }

    class DIR_ENTRY
    {
        byte cPad1;
        byte cPad2;
        byte cStartTrack;
        byte cStartSector;
        byte cEndTrack;
        byte cEndSector;
        byte cTotalSectorsHi;
        byte cTotalSectorsLo;
        byte cRandomFileInd;
        byte cPad3;
        byte cMonth;
        byte cDay;
        byte cYear;
        /// <summary>
        /// The name takes 8 bytes and the extension 3, stored as raw bytes.
        /// </summary>
        byte[] caFileName = new byte[8];
        byte[] caFileExtension = new byte[3];
    }
    class Floppy
    {
    }
}
