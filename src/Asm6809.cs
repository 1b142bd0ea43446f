using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace _680xAssembler
{
    /// <summary>
    /// Two-pass assembler for the MC6809, laid out like Asm6800: pass 1 defines the symbols, pass 2
    /// writes the S-records (.MXT), the FLEX binary (.STX), the listing (.LST), the symbol file (.STD)
    /// and, for OS-9, the module file (.MOD).
    /// </summary>
    class Asm6809
    {
        public AssemblerCommon common;

        #region private stuff
        /// <summary>
        /// Ends a symbol name in an expression; '.' is not listed, so names may contain it.
        /// </summary>
        private bool IsSpecial(char c)
        {
            switch (c)
            {
                case ',':
                case '+':
                case '-':
                case '*':
                case '/':
                case ']':
                case ' ':
                case '\t':
                    return true;
                default:
                    return false;
            }
        }

        private bool isxdigit(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        private bool isdigit(char c)
        {
            return c >= '0' && c <= '9';
        }

        /// <summary>
        /// Writes "NNNNN: " + message + the source line through LogError, the form the Output tab
        /// follows back to the source line on a double-click.
        /// </summary>
        private void LogLineError(string message)
        {
            // The line number is the current file's own, so lines in included files carry their
            // own numbering.
            string temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
            temp += message;
            errorLine = line;
            temp += errorLine;
            common.LogError(temp);
        }

        /// <summary>
        /// Value of a symbol. A name not in the table is undefined (reported in pass 2); a name
        /// defined on a later line than this one is a forward reference, so both passes choose the
        /// same instruction size for it.
        /// </summary>
        private int GetSymbolValue(string name)
        {
            SymbolTableEntry entry;
            // Names are folded the same way here as in AddSymbol, or a definition and its uses
            // would not match.
            if (common.uc_only)
                name = name.ToUpper();
            if (symtbl.TryGetValue(name, out entry))
            {
                // defSeq comes from pass 1 and line_seq restarts at 0 in each pass, so a later
                // definition still counts as forward in pass 2 and the same long form is chosen as
                // in pass 1, when the name was unknown.
                if (common.pass == 2 && entry.defSeq > line_seq)
                    forward = true;
                return entry.addr;
            }
            // An unknown name counts as forward as well, so size choices fall back to the long
            // forms; its value is 0.
            forward = true;
            if (common.pass == 2)
                LogLineError(UNDEFINED_SYMBOL);
            return 0;
        }

        /* convert an integer operand of the given base from str at oper_offset */
        private int ConvertOperand(string str, int numericbase)
        {
            int value = 0;
            while (oper_offset < str.Length)
            {
                char c = str[oper_offset];
                int digit;
                // Clearing bit 5 upper-cases a letter: 'f' ($66) becomes 'F' ($46), digit 15.
                if (numericbase == 16 && isxdigit(c))
                    digit = isdigit(c) ? c - '0' : (c & ~0x20) - 'A' + 10;
                else if (numericbase == 10 && isdigit(c))
                    digit = c - '0';
                else if (numericbase == 2 && (c == '0' || c == '1'))
                    digit = c - '0';
                else
                    break;
                value = value * numericbase + digit;
                oper_offset++;
            }
            // With no digits oper_offset stays put and the value is 0, so '$' alone is 0.
            return value;
        }

        /// <summary>
        /// Evaluates str from offset strictly left to right with no precedence, as Asm6800 does:
        /// $hex, %binary, 'c, decimal, symbols, * (the location counter) and . (the module's
        /// storage counter), joined by + - * /. Stops at a comma, a ']' or the end, sets oper_value
        /// and forward, and returns the offset where it stopped.
        /// </summary>
        private int EvaluateExpression(string str, int offset)
        {
            char op = '+';
            bool expectTerm = true;
            int value;

            oper_offset = offset;
            oper_value = 0;
            forward = false;

            while (oper_offset < str.Length)
            {
                char c = str[oper_offset];
                // A comma or ']' ends the expression so the caller can read an index register or
                // the next list item after it.
                if (c == ',' || c == ']')
                    break;
                // While a term is expected, '*' is the location counter and + - / only set the
                // operator; the running value starts at 0 with '+', so '-5' is 0 - 5.
                if (!expectTerm || (c != '*' && (c == '+' || c == '-' || c == '/')))
                {
                    if (c == '+' || c == '-' || c == '*' || c == '/')
                    {
                        op = c;
                        oper_offset++;
                        expectTerm = true;
                        continue;
                    }
                    if (common.pass == 2)
                        LogLineError(ILLEGAL_OPERATOR);
                    break;
                }
                switch (c)
                {
                    case '$':
                        oper_offset++;
                        value = ConvertOperand(str, 16);
                        break;
                    case '%':
                        oper_offset++;
                        value = ConvertOperand(str, 2);
                        break;
                    case '\'':
                        oper_offset++;
                        // A quote at the very end stands for a blank.
                        value = oper_offset < str.Length ? str[oper_offset++] : ' ';
                        // A closing quote may follow, as in 'A'.
                        if (oper_offset < str.Length && str[oper_offset] == '\'')
                            oper_offset++;
                        break;
                    case '*':
                        oper_offset++;
                        value = pc;
                        break;
                    default:
                        if (isdigit(c))
                        {
                            value = ConvertOperand(str, 10);
                            break;
                        }
                        int start = oper_offset;
                        while (oper_offset < str.Length && !IsSpecial(str[oper_offset]))
                            oper_offset++;
                        string name = str.Substring(start, oper_offset - start);
                        // A lone '.' is the storage counter; a name such as .LOOP is a symbol.
                        if (name == ".")
                            value = storage;
                        else if (name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_' || name[0] == '.'))
                            value = GetSymbolValue(name);
                        else
                        {
                            if (common.pass == 2)
                                LogLineError(ILLEGAL_OPERATOR);
                            // An illegal term ends evaluation with oper_value as far as it got.
                            return oper_offset;
                        }
                        break;
                }
                // No precedence: 1+2*3 is 9, 2*3+1 is 7.
                switch (op)
                {
                    case '+':
                        oper_value += value;
                        break;
                    case '-':
                        oper_value -= value;
                        break;
                    case '*':
                        oper_value *= value;
                        break;
                    case '/':
                        // Division by 0 leaves the running value unchanged, as in Asm6800.
                        if (value != 0)
                            oper_value /= value;
                        break;
                }
                expectTerm = false;
            }
            return oper_offset;
        }

        /// <summary>
        /// Binary search of opctbl by upper-cased mnemonic; returns the index or -1. The table must
        /// stay sorted in ordinal order.
        /// </summary>
        private int FindOpCode(string str)
        {
            int low = 0;
            int high = opctbl.Length - 1;
            // Mnemonics match in any case, whatever uc_only says.
            string localstr = str.ToUpper();

            while (low <= high)
            {
                int mid = (low + high) / 2;
                int temp = string.CompareOrdinal(opctbl[mid].opc, localstr);
                if (temp == 0)
                    return mid;
                if (temp > 0)
                    high = mid - 1;
                else
                    low = mid + 1;
            }
            return -1;
        }

        /// <summary>
        /// Resets the per-line fields so nothing from the previous line carries into ParseLine.
        /// </summary>
        private void ClearBuffer()
        {
            label = "";
            opcode = "";
            common.operand = "";
            comment = "";
            code.Clear();
            listValue = -1;
            listAddress = -1;
            spaceLines = 0;
        }

        /* move a blank delimited item */
        private string MoveItem(string source, out string dest)
        {
            // Splits at the first blank, tab or newline; the rest keeps that delimiter. Empty
            // input gives two empty strings.
            int i;
            for (i = 0; i < source.Length; i++)
            {
                if (source[i] == ' ' || source[i] == '\t' || source[i] == '\n')
                    break;
            }
            dest = source.Substring(0, i);
            return source.Substring(i);
        }

        /* skip white spaces until non-white character found */
        private string SkipSpaces(string str)
        {
            return str.TrimStart(' ', '\t');
        }

        /// <summary>
        /// Splits line into label, opcode, operand and comment. A label is a field in column 1 or,
        /// with source from Whimsical, an indented first field that ends in ':'. Returns COMMENT for
        /// comment lines and 1 otherwise; opc_ptr is -1 for an unknown opcode.
        /// </summary>
        private int ParseLine()
        {
            string temp = line;

            ClearBuffer();
            // Callers skip blank lines first, so line[0] exists.
            switch (line[0])
            {
                case '*':
                case ';':
                    return COMMENT;
                case ' ':
                case '\t':
                    temp = SkipSpaces(temp);
                    if (temp.Length == 0 || temp[0] == ';')
                        return COMMENT;
                    // Compiler output indents every line, so its labels are known by the ':'.
                    if (common.sourceIsFromWhimsical)
                    {
                        string field;
                        string rest = MoveItem(temp, out field);
                        if (field.EndsWith(":"))
                        {
                            label = field;
                            temp = SkipSpaces(rest);
                        }
                    }
                    break;
                default:
                    // A field in column 1 is a label even without ':'; AddSymbol drops a trailing
                    // ':'.
                    temp = SkipSpaces(MoveItem(line, out label));
                    break;
            }
            // A label alone on its line is treated as "label EQU *".
            if (temp.Length == 0 || temp[0] == ';')
            {
                opcode = "EQU";
                common.operand = "*";
            }
            else
                temp = SkipSpaces(MoveItem(temp, out opcode));

            if ((opc_ptr = FindOpCode(opcode)) < 0)
            {
                // opc_ptr -1 makes both passes skip the line; its rest is kept as comment.
                comment = temp;
                if (common.pass == 2)
                    LogLineError(ILLEGAL_OPCODE);
                return 1;
            }
            attr = opctbl[opc_ptr].opattr;
            base_opc = opctbl[opc_ptr].opval;

            // Inherent instructions and EMOD take no operand, so the rest of the line is the
            // comment.
            if (attr == INHERENT || (attr == PSOP && base_opc == 18))
            {
                comment = temp;
                return 1;
            }
            // Returns before MoveItem would replace the '*' with the empty rest of a label-only
            // line.
            if (opcode == "EQU" && common.operand == "*")
                return 1;

            // FCC, FCS and FCCS keep everything between the delimiters, blanks included.
            if (attr == PSOP && (base_opc == 3 || base_opc == 4 || base_opc == 13) && temp.Length > 0)
            {
                // The first character is the delimiter and its next occurrence ends the string, so
                // /A B/ keeps its blank; without a closing one the operand runs to the end of the
                // line.
                int end = temp.IndexOf(temp[0], 1);
                if (end < 0)
                    end = temp.Length - 1;
                common.operand = temp.Substring(0, end + 1);
                temp = temp.Substring(end + 1);
            }
            else
            {
                // Blanks after commas in FCB/FDB lists are removed, as in Asm6800.
                if (attr == PSOP && (base_opc == 2 || base_opc == 5))
                    temp = temp.Replace(", ", ",").Replace(",\t", ",");
                // The operand ends at the first blank or tab; anything after it is the comment.
                temp = MoveItem(temp, out common.operand);
            }
            comment = SkipSpaces(temp);
            return 1;
        }
        #endregion

        /// <summary>
        /// Adds the line's label with value. A label already in the table with another value is
        /// reported as multiply defined, in both passes, unless both definitions are SET.
        /// </summary>
        private int AddSymbol(int value, bool isSet)
        {
            SymbolTableEntry entry;
            // A trailing ':' is not part of the name.
            string localsym = label.TrimEnd(':');
            if (common.uc_only)
                localsym = localsym.ToUpper();

            if (symtbl.TryGetValue(localsym, out entry))
            {
                // SET over SET takes the new value, so later lines see the latest one.
                if (isSet && entry.isSet)
                {
                    entry.addr = value;
                    return 0;
                }
                // In pass 2 every label is found again from pass 1; a different value here means
                // the value changed between passes or the name is defined twice.
                if (entry.addr != value || isSet != entry.isSet)
                {
                    LogLineError(MULTIPLY_DEFINED);
                    return -1;
                }
                return 0;
            }
            entry = new SymbolTableEntry();
            entry.name = localsym;
            entry.addr = value;
            entry.isSet = isSet;
            // defSeq is written only on the first definition, in pass 1, and read by
            // GetSymbolValue in pass 2.
            entry.defSeq = line_seq;
            symtbl.Add(localsym, entry);
            return 0;
        }

        /* get the next line of input */
        private string GetNextLine()
        {
            line = common.fp[common.curr_file].ReadLine();
            // Counted only for lines actually read, the same way in both passes.
            if (line != null)
                line_seq++;
            return line;
        }

        /// <summary>
        /// Updates the OS-9 module CRC: CRC-24, polynomial $800063, shifted in most significant
        /// bit first.
        /// </summary>
        private static int UpdateCrc(int crc, byte c)
        {
            // The byte enters the top eight bits of the 24-bit register; after each shift bit 24
            // holds the bit shifted out, and when it is set the polynomial is folded in.
            crc ^= c << 16;
            for (int i = 0; i < 8; i++)
            {
                crc <<= 1;
                if ((crc & 0x1000000) != 0)
                    crc ^= 0x800063;
            }
            // Masking keeps the register at 24 bits between calls.
            return crc & 0xFFFFFF;
        }

        /* flush remaining S-Record output */
        private void FlushObjectFile()
        {
            if (common.obj && common.pass == 2 && obj_cnt != 0)
            {
                // The S1 count covers two address bytes, the data and the checksum byte.
                byte cks = (byte)(obj_cnt + 3 + (obj_start >> 8) + obj_start);
                // Two data bytes 86 01 at $1000: count 05, sum 05 + 10 + 00 + 86 + 01 = 9C,
                // checksum 63, line S1051000860163.
                obj_line = string.Format("S1{0:X2}{1:X4}", obj_cnt + 3, obj_start);
                for (int i = 0; i < obj_cnt; i++)
                {
                    obj_line += string.Format("{0:X2}", obj_buff[i]);
                    cks += obj_buff[i];
                }
                obj_line += string.Format("{0:X2}", (byte)~cks);
                byte[] buffer = Encoding.ASCII.GetBytes(obj_line);
                common.fp_out.Write(buffer, 0, buffer.Length);
                common.fp_out.Write(cr_lf, 0, 1);
                obj_cnt = 0;
            }
        }

        /// <summary>
        /// Writes one FLEX binary block: 0x02, start address high and low, byte count, data.
        /// </summary>
        private void FlushBinaryFile()
        {
            if (common.bin && common.pass == 2 && bin_cnt != 0)
            {
                // The count is a single byte, which is why bin_buff holds at most 255 bytes.
                byte[] header = { 0x02, (byte)(bin_start >> 8), (byte)bin_start, (byte)bin_cnt };
                common.fp_bin.Write(header, 0, header.Length);
                common.fp_bin.Write(bin_buff, 0, bin_cnt);
                bin_cnt = 0;
            }
        }

        /// <summary>
        /// Sends one byte to the S-records, the binary blocks and, inside a module, the .MOD file
        /// and the module CRC, then advances pc. Only pass 2 writes; a byte that does not follow
        /// the last one starts a new record and a new block.
        /// </summary>
        private void InsertInObjectFile(byte c)
        {
            // Pass 1 returns before pc++, so pass1 advances pc by code.Count itself. Pass 2
            // advances it here, byte by byte, and both must add the same amount per line.
            if (common.pass != 2)
                return;
            if (common.obj)
            {
                // A byte whose address does not follow the buffered ones, as after ORG or RMB,
                // closes the record first.
                if (obj_cnt != 0 && obj_start + obj_cnt != pc)
                    FlushObjectFile();
                if (obj_cnt == 0)
                    obj_start = pc;
                obj_buff[obj_cnt++] = c;
                tot_obj_cnt++;
                if (obj_cnt == MAXOBJLEN)
                    FlushObjectFile();
            }
            if (common.bin)
            {
                if (bin_cnt != 0 && bin_start + bin_cnt != pc)
                    FlushBinaryFile();
                if (bin_cnt == 0)
                    bin_start = pc;
                bin_buff[bin_cnt++] = c;
                // A block holds at most sizeOfBinBlocks bytes (unset: 255), and its count is one
                // byte.
                if ((common.sizeOfBinBlocks > 0 && bin_cnt >= common.sizeOfBinBlocks) || bin_cnt == 255)
                    FlushBinaryFile();
            }
            if (inModule)
            {
                if (!crcLine)
                    crc = UpdateCrc(crc, c);
                if (common.os9)
                    common.fp_os9.WriteByte(c);
            }
            pc++;
        }

        private void EmitByte(int value)
        {
            // Keeps the low eight bits, so negative offsets become two's complement: -2 is FE.
            code.Add((byte)value);
        }

        private void EmitWord(int value)
        {
            // High byte first.
            code.Add((byte)(value >> 8));
            code.Add((byte)value);
        }

        /* one or two opcode bytes; the 0x10 and 0x11 pages have the prefix in the high byte */
        private void EmitOpcode(int opval)
        {
            // Paged opcodes put $10 or $11 first: CMPD $1083 emits 10 83.
            if (opval > 0xFF)
                code.Add((byte)(opval >> 8));
            code.Add((byte)opval);
        }

        /* register code for TFR and EXG, -1 if not a register */
        private int RegisterCode(string name)
        {
            switch (name.Trim().ToUpper())
            {
                // 16-bit registers take 0 to 5, 8-bit registers 8 to B.
                case "D": return 0x0;
                case "X": return 0x1;
                case "Y": return 0x2;
                case "U": return 0x3;
                case "S": return 0x4;
                case "PC": return 0x5;
                case "A": return 0x8;
                case "B": return 0x9;
                case "CC": return 0xA;
                case "DP": return 0xB;
                default: return -1;
            }
        }

        /* index register bits of the postbyte, -1 if not X, Y, U or S */
        private int IndexRegisterBits(string name)
        {
            switch (name.ToUpper())
            {
                // Bits 5 and 6 of the postbyte.
                case "X": return 0x00;
                case "Y": return 0x20;
                case "U": return 0x40;
                case "S": return 0x60;
                default: return -1;
            }
        }

        private bool IsIndexed(string operand)
        {
            return operand.StartsWith("[") || operand.Contains(",");
        }

        /// <summary>
        /// Appends the postbyte and offset of an indexed operand: ,R  n,R  A,R  B,R  D,R  ,R+
        /// ,R++  ,-R  ,--R  n,PCR, each also indirect in [ ] where the MC6809 allows it, and [n].
        /// An offset not known in pass 1 takes the 16-bit form so both passes agree on the size.
        /// </summary>
        private void DoIndexed(string operand)
        {
            bool indirect = false;
            string text = operand;
            if (text.StartsWith("["))
            {
                indirect = true;
                text = text.Substring(1);
                int end = text.IndexOf(']');
                if (end >= 0)
                    text = text.Substring(0, end);
            }
            // Bit 4 of the postbyte selects indirect; the register is in bits 5 and 6.
            int ind = indirect ? 0x10 : 0;
            int comma = text.IndexOf(',');
            if (comma < 0)
            {
                // [n]: extended indirect
                EvaluateExpression(text, 0);
                // $9F is the extended indirect postbyte; the address always takes two bytes.
                EmitByte(0x9F);
                EmitWord(oper_value);
                return;
            }
            string offset = text.Substring(0, comma).Trim();
            string reg = text.Substring(comma + 1).Trim().ToUpper();
            int postbyte = -1;

            if (offset.Length == 0)
            {
                // Auto increment and decrement: ,R+ $80, ,R++ $81, ,-R $82, ,--R $83. Only the
                // double forms exist indirect, so [,X+] keeps its '+' and fails the register check
                // below.
                if (reg.StartsWith("--"))
                    postbyte = 0x83 | ind;
                else if (reg.StartsWith("-") && !indirect)
                    postbyte = 0x82;
                else if (reg.EndsWith("++"))
                    postbyte = 0x81 | ind;
                else if (reg.EndsWith("+") && !indirect)
                    postbyte = 0x80;
                if (postbyte >= 0)
                    reg = reg.Trim('+', '-');
            }
            if (reg == "PCR" || reg == "PC")
            {
                EvaluateExpression(offset, 0);
                // PCR is relative to the address after the whole instruction.
                int value8 = reg == "PCR" ? oper_value - (pc + code.Count + 2) : oper_value;
                // value8 counts the opcode bytes already in code plus the postbyte and one offset
                // byte, value16 one more. LDA $1010,PCR at $1000 gives $1010 - ($1000 + 1 + 2) =
                // $0D, postbyte 8C.
                int value16 = reg == "PCR" ? oper_value - (pc + code.Count + 3) : oper_value;
                // forward forces the 16-bit form in both passes, so a label defined further down
                // never changes the instruction's size between passes.
                if (!forward && value8 >= -128 && value8 <= 127)
                {
                    EmitByte(0x8C | ind);
                    EmitByte(value8);
                }
                else
                {
                    EmitByte(0x8D | ind);
                    EmitWord(value16);
                }
                return;
            }
            int rr = IndexRegisterBits(reg);
            if (rr < 0)
            {
                if (common.pass == 2)
                    LogLineError(ILLEGAL_OPERATOR);
                // A bad register still emits a postbyte, so the line has the same size in both
                // passes.
                rr = 0;
            }
            if (postbyte >= 0)
            {
                EmitByte(postbyte | rr);
                return;
            }
            // Accumulator offsets: A,R $86, B,R $85, D,R $8B; an empty offset is ,R $84.
            switch (offset.ToUpper())
            {
                case "":
                    EmitByte(0x84 | rr | ind);
                    return;
                case "A":
                    EmitByte(0x86 | rr | ind);
                    return;
                case "B":
                    EmitByte(0x85 | rr | ind);
                    return;
                case "D":
                    EmitByte(0x8B | rr | ind);
                    return;
            }
            EvaluateExpression(offset, 0);
            // The 5-bit form sits in the postbyte itself and has no indirect variant: -1,X gives
            // $1F, 15,Y gives $2F.
            if (!forward && !indirect && oper_value >= -16 && oper_value <= 15)
                EmitByte(rr | (oper_value & 0x1F));
            else if (!forward && oper_value >= -128 && oper_value <= 127)
            {
                EmitByte(0x88 | rr | ind);
                EmitByte(oper_value);
            }
            else
            {
                EmitByte(0x89 | rr | ind);
                EmitWord(oper_value);
            }
        }

        /// <summary>
        /// Direct when '<' forces it, or when the value is known in pass 1 and its high byte is the
        /// direct page (SETDP); extended otherwise, or when '>' forces it.
        /// </summary>
        private void DoDirectExtended(int directOpc, int extendedOpc)
        {
            string operand = common.operand;
            bool forceDirect = operand.StartsWith("<");
            bool forceExtended = operand.StartsWith(">");
            // Offset 1 skips the '<' or '>'.
            EvaluateExpression(operand, (forceDirect || forceExtended) ? 1 : 0);
            // The value is cut to 16 bits before its high byte is compared with the SETDP page:
            // with SETDP $12, $1240 is direct and $1340 extended. Forced direct keeps only the low
            // byte.
            if (forceDirect || (!forceExtended && !forward && ((oper_value & 0xFFFF) >> 8) == dp))
            {
                EmitOpcode(directOpc);
                EmitByte(oper_value);
            }
            else
            {
                EmitOpcode(extendedOpc);
                EmitWord(oper_value);
            }
        }

        /* immediate, direct, indexed and extended: opval is the immediate form, +0x10 direct, +0x20 indexed, +0x30 extended */
        private void DoGeneral()
        {
            // LDA shows the layout: $86 immediate, $96 direct, $A6 indexed, $B6 extended.
            if (common.operand.StartsWith("#"))
            {
                // Stores and JSR have no immediate form.
                if (attr == NOIMM && common.pass == 2)
                    LogLineError(ILLEGAL_OPERATOR);
                EmitOpcode(base_opc);
                EvaluateExpression(common.operand, 1);
                if (attr == GEN16)
                    EmitWord(oper_value);
                else
                    EmitByte(oper_value);
            }
            else if (IsIndexed(common.operand))
            {
                // Immediate is tested first, so '#1,2' is never taken as indexed. Paged opcodes
                // add to the low byte only: CMPD $1083 gives $10A3.
                EmitOpcode(base_opc + 0x20);
                DoIndexed(common.operand);
            }
            else
                DoDirectExtended(base_opc + 0x10, base_opc + 0x30);
        }

        /* NEG .. CLR, JMP: opval is the direct form, +0x60 indexed, +0x70 extended */
        private void DoMemory()
        {
            // CLR shows the layout: $0F direct, $6F indexed, $7F extended.
            if (IsIndexed(common.operand))
            {
                EmitOpcode(base_opc + 0x60);
                DoIndexed(common.operand);
            }
            else
                DoDirectExtended(base_opc, base_opc + 0x70);
        }

        /// <summary>
        /// Branch offset from the address after the instruction: one byte for Bcc and BSR, with
        /// "Out of range" past -128..127 in pass 2, two bytes for LBRA, LBSR and LBcc.
        /// </summary>
        private void DoRelative(bool isLong)
        {
            EvaluateExpression(common.operand, 0);
            EmitOpcode(base_opc);
            // The opcode is emitted first so code.Count holds its one or two bytes. BRA at $1000
            // to $1000 gives $1000 - ($1000 + 1 + 1) = -2, byte FE; LBEQ counts from pc + 4.
            int difference = oper_value - (pc + code.Count + (isLong ? 2 : 1));
            if (isLong)
                EmitWord(difference);
            else
            {
                if (common.pass == 2 && (difference < -128 || difference > 127))
                    LogLineError(OUT_OF_RANGE);
                EmitByte(difference);
            }
        }

        /* TFR and EXG: postbyte of source and destination register codes */
        private void DoRegisterPair()
        {
            string[] regs = common.operand.Split(',');
            int source = RegisterCode(regs[0]);
            int destination = regs.Length > 1 ? RegisterCode(regs[1]) : -1;
            if ((source < 0 || destination < 0) && common.pass == 2)
                LogLineError(ILLEGAL_OPERATOR);
            EmitOpcode(base_opc);
            // An unknown register is -1 and goes in as $F, keeping the two-byte size. TFR A,B
            // gives $89.
            EmitByte(((source & 0xF) << 4) | (destination & 0xF));
        }

        /* PSHS, PULS, PSHU, PULU: register list mask; the stack's own register can't be listed */
        private void DoRegisterList()
        {
            // Bit $40 is U for PSHS and PULS, S for PSHU and PULU, so only the other stack's
            // register is accepted.
            bool systemStack = base_opc == 0x34 || base_opc == 0x35;
            int mask = 0;
            foreach (string reg in common.operand.Split(','))
            {
                switch (reg.Trim().ToUpper())
                {
                    // PSHS A,B,X gives $16; D sets both the A and the B bit.
                    case "CC": mask |= 0x01; break;
                    case "A": mask |= 0x02; break;
                    case "B": mask |= 0x04; break;
                    case "D": mask |= 0x06; break;
                    case "DP": mask |= 0x08; break;
                    case "X": mask |= 0x10; break;
                    case "Y": mask |= 0x20; break;
                    case "U":
                    case "S":
                        if ((reg.Trim().ToUpper() == "U") == systemStack)
                            mask |= 0x40;
                        else if (common.pass == 2)
                            LogLineError(ILLEGAL_OPERATOR);
                        break;
                    case "PC": mask |= 0x80; break;
                    default:
                        if (common.pass == 2)
                            LogLineError(ILLEGAL_OPERATOR);
                        break;
                }
            }
            EmitOpcode(base_opc);
            EmitByte(mask);
        }

        /// <summary>
        /// FCB, FDB, FCC, FCS and FCCS: their bytes go to code. FCS sets bit 7 on every character,
        /// FCCS only on the last.
        /// </summary>
        private void DoConstant()
        {
            string operand = common.operand;
            switch (base_opc)
            {
                case (2):		/* DB/FCB */
                case (5):		/* DW/FDB */
                    // oper_offset is shared with EvaluateExpression, which leaves it at the comma
                    // or the end.
                    oper_offset = 0;
                    while (oper_offset < operand.Length)
                    {
                        // Each item starts where the last one stopped; an item not followed by a
                        // comma ends the list.
                        EvaluateExpression(operand, oper_offset);
                        if (base_opc == 2)
                            EmitByte(oper_value);
                        else
                            EmitWord(oper_value);
                        if (oper_offset < operand.Length && operand[oper_offset] == ',')
                            oper_offset++;
                        else
                            break;
                    }
                    break;
                case (3):			/* string */
                case (4):
                case (13):
                    // An empty operand or a lone delimiter emits nothing.
                    if (operand.Length < 2)
                        break;
                    // The first character is the delimiter, and with no closing one the last
                    // character is data. FCS /AB/ gives C1 C2, FCCS /AB/ gives 41 C2.
                    int end = operand[operand.Length - 1] == operand[0] ? operand.Length - 1 : operand.Length;
                    for (int i = 1; i < end; i++)
                    {
                        int c = operand[i];
                        if (base_opc == 4 || (base_opc == 13 && i == end - 1))
                            c |= 0x80;
                        EmitByte(c);
                    }
                    break;
            }
        }

        /// <summary>
        /// MOD size,name,type/lang,attr/rev,exec,storage: the OS-9 module header, with its parity
        /// byte the ones' complement of the XOR of the eight bytes before it. The module CRC and
        /// the storage counter start here.
        /// </summary>
        private void DoModuleHeader()
        {
            int[] fields = new int[6];
            oper_offset = 0;
            for (int i = 0; i < fields.Length && oper_offset < common.operand.Length; i++)
            {
                EvaluateExpression(common.operand, oper_offset);
                fields[i] = oper_value;
                if (oper_offset < common.operand.Length && common.operand[oper_offset] == ',')
                    oper_offset++;
            }
            EmitWord(0x87CD);
            EmitWord(fields[0]);
            EmitWord(fields[1]);
            EmitByte(fields[2]);
            EmitByte(fields[3]);
            // code holds only the eight header bytes here (87 CD, size, name, type/lang,
            // attr/rev), since it is cleared per line and nothing on a MOD line emits before this.
            byte parity = 0;
            foreach (byte b in code)
                parity ^= b;
            EmitByte(~parity);
            EmitWord(fields[4]);
            EmitWord(fields[5]);
            // inModule is set while the line is assembled, before pass 2 hands its bytes to
            // InsertInObjectFile, so the header itself goes into the CRC and the .MOD file.
            inModule = true;
            // The CRC restarts at $FFFFFF for every module and is only updated in pass 2, where
            // InsertInObjectFile runs.
            crc = 0xFFFFFF;
            storage = 0;
        }

        /// <summary>
        /// Dispatches a pseudo op on base_opc, the opval taken from the opcode table.
        /// </summary>
        private void DoPseudoOp()
        {
            switch (base_opc)
            {
                case (0):	/* END */
                    EvaluateExpression(common.operand, 0);
                    // END is evaluated in both passes; only pass 2 writes the S9 record and the
                    // binary transfer record.
                    xfer_addr = oper_value;
                    listValue = xfer_addr;
                    if (common.pass == 2)
                    {
                        FlushObjectFile();
                        FlushBinaryFile();
                        if (common.obj)
                        {
                            // The S9 count 03 is two address bytes plus the checksum. A transfer
                            // address of $1000 sums $03 + $10 + $00 = $13, checksum EC, line
                            // S9031000EC.
                            byte cks = (byte)~(3 + (xfer_addr >> 8) + xfer_addr);
                            byte[] buffer = Encoding.ASCII.GetBytes(string.Format("S903{0:X4}{1:X2}", xfer_addr & 0xFFFF, cks));
                            common.fp_out.Write(buffer, 0, buffer.Length);
                            common.fp_out.Write(cr_lf, 0, 1);
                        }
                        if (common.bin)
                        {
                            // The binary image ends with a 0x16 record holding the transfer
                            // address high byte first.
                            byte[] data = { 0x16, (byte)(xfer_addr >> 8), (byte)xfer_addr };
                            common.fp_bin.Write(data, 0, data.Length);
                        }
                    }
                    break;
                case (1):	/* EQU */
                case (14):	/* SET */
                    EvaluateExpression(common.operand, 0);
                    listValue = oper_value;
                    // Without a label the value is still listed but nothing is defined.
                    if (label.Length == 0)
                    {
                        if (common.pass == 2)
                            LogLineError(LABEL_REQUIRED);
                    }
                    else
                        AddSymbol(oper_value, base_opc == 14);
                    break;
                case (2):	/* DB/FCB */
                case (3):	/* FCC */
                case (4):	/* FCS */
                case (5):	/* DW/FDB */
                case (13):	/* FCCS */
                    DoConstant();
                    break;
                case (6):	/* LIB, USE, INCL */
                    common.DoInclude();
                    // A file that could not be opened pushed nothing, so reading goes on here.
                    if (common.fp.Count <= common.curr_file)
                        common.curr_file--;
                    break;
                case (7):	/* NAM, TTL */
                    common.title = common.operand;
                    break;
                case (9):	/* ORG */
                    EvaluateExpression(common.operand, 0);
                    listValue = oper_value;
                    // Changing pc makes the next byte start a new S1 record and binary block.
                    pc = oper_value;
                    break;
                case (10):	/* PAG */
                    common.InsertHeader();
                    break;
                case (11):	/* RMB */
                    // Outside a module RMB moves pc and emits nothing; inside one it takes module
                    // storage, counted from 0 at MOD.
                    EvaluateExpression(common.operand, 0);
                    listAddress = inModule ? storage : pc;
                    if (inModule)
                        storage += oper_value;
                    else
                        pc += oper_value;
                    break;
                case (12):	/* WIDTH */
                    EvaluateExpression(common.operand, 0);
                    common.page_width = oper_value;
                    // Recomputed from the new width the same way Compile first sets it.
                    common.gap = common.page_width - common.hdr_str.Length - (OFF_OPC);
                    break;
                case (15):	/* SETDP */
                    EvaluateExpression(common.operand, 0);
                    // Only the low byte is kept; DoDirectExtended compares it with an address's
                    // high byte.
                    dp = oper_value & 0xFF;
                    listValue = dp;
                    break;
                case (16):	/* SPC */
                    EvaluateExpression(common.operand, 0);
                    // An empty operand evaluates to 0, so a bare SPC gives one blank line.
                    spaceLines = common.operand.Length > 0 ? oper_value : 1;
                    break;
                case (17):	/* MOD */
                    DoModuleHeader();
                    break;
                case (18):	/* EMOD */
                    // EmitByte keeps the low eight bits, so the complemented 24-bit CRC goes out
                    // high byte first: a CRC of $123456 gives ED CB A9.
                    EmitByte(~crc >> 16);
                    EmitByte(~crc >> 8);
                    EmitByte(~crc);
                    // The CRC bytes go to the module file but not into the CRC; the module ends
                    // after them.
                    crcLine = true;
                    break;
                case (19):	/* OS9: SWI2 and the service code */
                    EvaluateExpression(common.operand, 0);
                    EmitWord(0x103F);
                    EmitByte(oper_value);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Defines the line's label before the line is assembled: the current pc, or the storage
        /// counter for RMB inside a module. EQU and SET define their own; other pseudo ops reject
        /// a label in pass 2.
        /// </summary>
        private void DoLabel()
        {
            if (label.Length == 0)
                return;
            if (attr == PSOP)
            {
                switch (base_opc)
                {
                    // EQU and SET define their label in DoPseudoOp with the operand's value.
                    case (1):
                    case (14):
                        return;
                    case (11):
                        // Inside a module an RMB label is an offset into module storage, not an
                        // address.
                        AddSymbol(inModule ? storage : pc, false);
                        return;
                    case (0):
                    case (2):
                    case (3):
                    case (4):
                    case (5):
                    case (13):
                    case (17):
                    case (18):
                    case (19):
                        break;
                    // ORG, SETDP, LIB and the other control pseudo ops define no label; pass 1
                    // drops it silently and any use of it is undefined in pass 2.
                    default:
                        if (common.pass == 2)
                            LogLineError(LABEL_NOT_ALLOWED);
                        return;
                }
            }
            // Instructions and data pseudo ops label the address of their first byte.
            AddSymbol(pc, false);
        }

        /* Switch to through opcodes by attribute */
        private void AssembleLine()
        {
            // Lets the window handle its messages between lines, so frmMain.stopBuild can change
            // while a build runs.
            Application.DoEvents();

            DoLabel();
            switch (attr)
            {
                case (INHERENT):
                    EmitOpcode(base_opc);
                    break;
                case (GEN8):
                case (GEN16):
                case (NOIMM):
                    DoGeneral();
                    break;
                case (MEMORY):
                    DoMemory();
                    break;
                case (REL8):
                    DoRelative(false);
                    break;
                case (REL16):
                    DoRelative(true);
                    break;
                case (IMMONLY):	/* ANDCC, ORCC, CWAI */
                    // The '#' is optional for ANDCC, ORCC and CWAI.
                    EvaluateExpression(common.operand, common.operand.StartsWith("#") ? 1 : 0);
                    EmitOpcode(base_opc);
                    EmitByte(oper_value);
                    break;
                case (LEA):
                    EmitOpcode(base_opc);
                    if (IsIndexed(common.operand))
                        DoIndexed(common.operand);
                    else
                    {
                        if (common.pass == 2)
                            LogLineError(ILLEGAL_OPERATOR);
                        // A non-indexed operand still gets the ,X postbyte $84 so the instruction
                        // keeps its two-byte size in both passes.
                        EmitByte(0x84);
                    }
                    break;
                case (TFREXG):
                    DoRegisterPair();
                    break;
                case (PSHPUL):
                    DoRegisterList();
                    break;
                case (PSOP):
                    DoPseudoOp();
                    break;
            }
        }

        /* listing helper: text at a column of out_line */
        private void AddToOutputLine(int offset, string text)
        {
            for (int i = 0; i < text.Length && offset + i < out_line.Length; i++)
                out_line[offset + i] = text[i];
        }

        /// <summary>
        /// Lists a processed line in the Asm6800 columns: line number, address, every byte of the
        /// line (or the value of EQU, SET, ORG, SETDP and END), label, opcode, operand, comment.
        /// </summary>
        private void DumpLine(int line_pc)
        {
            if (!common.listing || common.pass != 2)
                return;
            for (int i = 0; i < out_line.Length; i++)
                out_line[i] = ' ';
            // LIB lines carry the including file's line number.
            int lineNumber = (attr == PSOP && base_opc == 6 && common.curr_file > 0) ? common.line_num[common.curr_file - 1] : common.line_num[common.curr_file];
            AddToOutputLine(0, string.Format("{0:D5}", lineNumber));
            // Lines with bytes show their start address; RMB shows listAddress instead.
            if (code.Count > 0)
                AddToOutputLine(OFF_ADDR, string.Format("{0:X4}", line_pc));
            else if (listAddress >= 0)
                AddToOutputLine(OFF_ADDR, string.Format("{0:X4}", listAddress));
            // Four hex digits; -1 means there is no value to list.
            if (listValue >= 0)
                AddToOutputLine(OFF_DATA, string.Format("{0:X4}", listValue & 0xFFFF));
            // At most seven bytes fit before the label column: the seventh ends at 11 + 18 + 2 =
            // 31, an eighth would reach 34. All bytes still go to the object files.
            for (int i = 0; i < code.Count && OFF_OPC + i * 3 + 2 < OFF_LABEL; i++)
                AddToOutputLine(OFF_OPC + i * 3, string.Format("{0:X2}", code[i]));
            AddToOutputLine(OFF_LABEL, label);
            AddToOutputLine(OFF_OPCODE, opcode);
            AddToOutputLine(OFF_OPERAND, common.operand.Length > OPRLEN ? common.operand.Substring(0, OPRLEN) : common.operand);
            // A long operand pushes the comment right past the operand so the two do not overlap.
            AddToOutputLine(common.operand.Length < 17 ? OFF_COMMENT : OFF_COMMENT + common.operand.Length + 1, comment);
            // Trailing blanks of the fixed-width buffer are dropped.
            common.fp_lst.Write(new String(out_line).TrimEnd());
            common.fp_lst.Write("\n");
            if (common.line_cnt++ > linesPerPage)
                common.InsertHeader();
            for (; spaceLines > 0; spaceLines--)
                common.fp_lst.Write("\n");
        }

        /* expand a tab in the listing */
        private int ExpandTab(int pos)
        {
            while ((pos++ % 8) != 0)
            {
                common.fp_lst.Write(" ");
            }
            return pos;
        }

        /* pass1 of the assembly - define the symbols */
        private void pass1(int nFileCount, string szMakefileName, List<string> excludeFromBuild)
        {
            int i = 1;

            pc = 0;
            dp = 0;
            inModule = false;
            // line_seq counts every line read, blank, comment and included lines too, so it
            // matches pass 1's defSeq only if both passes read the same files in the same order.
            line_seq = 0;
            common.pass = 1;

            while ((i <= nFileCount) && (frmMain.stopBuild == false)) // we will iterate all files in project file
            {
                common.curr_file = 0;
                // Project entries are numbered 1 to nFileCount; curr_file 0 is the entry itself,
                // with included files above it.
                if (common.OpenInputFile(szMakefileName, i++, excludeFromBuild) != 0)
                {
                    // curr_file indexes an include stack: LIB/USE/INCL opens a file above the
                    // current one, and when it ends the loop drops back to the including file.
                    while (common.curr_file >= 0)
                    {
                        while ((GetNextLine() != null) && (frmMain.stopBuild == false))
                        {
                            common.line_num[common.curr_file]++;
                            if (line.Trim().Length <= 0)
                                continue;
                            if (ParseLine() == COMMENT)
                                continue;
                            if (opc_ptr == -1)
                                continue;	/* error */
                            AssembleLine();
                            // InsertInObjectFile does nothing in pass 1, so pc is advanced here;
                            // in pass 2 it moves one byte at a time as the bytes are written.
                            pc += code.Count;
                            EndLine();
                        }
                        // A finished file is closed and popped, returning to the file that
                        // included it; after the project entry itself curr_file is -1 and the next
                        // entry opens.
                        common.fp[common.curr_file].Close();
                        common.fp.RemoveAt(common.curr_file);
                        common.curr_file--;	/* continue reading the including file */
                    }
                }
            }
        }

        /* a module ends after the line that wrote its CRC */
        private void EndLine()
        {
            if (crcLine)
            {
                inModule = false;
                crcLine = false;
            }
        }

        /* pass2 of the assembly - output object code */
        private void pass2(int nFileCount, string szMakefileName, List<string> excludeFromBuild)
        {
            int file_idx = 1;
            int i;
            int linelen = 0;
            string temp = "";

            pc = 0;
            dp = 0;
            inModule = false;
            line_seq = 0;
            // The output buffers start empty; pass 1 never filled them, since InsertInObjectFile
            // returns in pass 1.
            obj_cnt = 0;
            bin_cnt = 0;
            // Pass 1's count is dropped; the total reported at the end starts here.
            common.tot_errors = 0;
            common.pass = 2;

            while ((file_idx <= nFileCount) && (frmMain.stopBuild == false)) // we will iterate all files in project file
            {
                common.curr_file = 0;
                if (common.OpenInputFile(szMakefileName, file_idx++, excludeFromBuild) != 0)
                {
                    while (common.curr_file >= 0)
                    {
                        while ((GetNextLine() != null) && (frmMain.stopBuild == false))
                        {
                            // Reset for every line so the block below lists only this line's
                            // errors.
                            common.errors = 0;
                            common.line_num[common.curr_file]++;	/* increment current line number */

                            if ((line.Trim().Length > 0) && (ParseLine() != COMMENT))
                            {
                                if (opc_ptr != -1)
                                {
                                    AssembleLine();
                                    // Taken before the bytes are written, because
                                    // InsertInObjectFile advances pc; the listing shows the line's
                                    // first address.
                                    int line_pc = pc;
                                    foreach (byte c in code)
                                        InsertInObjectFile(c);
                                    DumpLine(line_pc);
                                    EndLine();
                                }
                            }
                            else if (common.listing)
                            {
                                common.fp_lst.Write("{0:D5}               ", common.line_num[common.curr_file]);
                                i = 0;
                                linelen = 0;
                                // Comment and blank lines are listed with tabs expanded, cut at
                                // the page width minus 34 columns.
                                while (i < line.Length && (linelen < common.page_width - 34))
                                {
                                    if (line[i] != '\t')
                                    {
                                        common.fp_lst.Write(line[i++]);
                                        linelen++;
                                    }
                                    else
                                    {
                                        i++;
                                        linelen = ExpandTab(linelen);
                                    }
                                }
                                common.fp_lst.Write("\n");

                                if (common.line_cnt++ > linesPerPage)
                                    common.InsertHeader();
                            }

                            // Errors logged for this line are listed directly under it.
                            for (i = 0; i < common.errors && i < common.NUMERRORS; i++)
                            {
                                if (common.listing)
                                {
                                    common.fp_lst.Write("{0:D5}  {1}\n", common.line_num[common.curr_file], common.error_list[i]);
                                    if (common.line_cnt++ > linesPerPage)
                                        common.InsertHeader();
                                }
                            }
                        }
                        common.fp[common.curr_file].Close();
                        common.fp.RemoveAt(common.curr_file);
                        common.curr_file--; // continue reading the including file
                    }
                }
            }

            if (frmMain.stopBuild == false)
            {
                // Writes what the last record and block still hold, for sources without END or
                // with code after it.
                FlushObjectFile();	/* flush out the s - records */
                FlushBinaryFile();
                if (common.tot_errors != 0)
                    temp = string.Format("{0} errors", common.tot_errors);
                else
                    temp = "No errors";

                if (common.listing && common.fp_lst != null)
                    common.fp_lst.Write("\n{0}\n", temp);
                common.MessageLineOut(temp);
                if (common.syms)
                    DumpSymbols();
            }
            if (common.obj && common.fp_out != null)
                temp = string.Format("Total bytes output = {0}", tot_obj_cnt);
            else
                temp = "";
            if (common.listing && common.fp_lst != null)
                common.fp_lst.Write("\n {0}\n", temp);
            common.CloseFiles();
            if (common.fp_os9 != null)
                common.fp_os9.Close();
            if (frmMain.stopBuild == false)
                common.MessageLineOut(temp);
        }

        /// <summary>
        /// The symbol table, sorted by name: in the listing as Asm6800 lays it out, as SX lines in
        /// the .MXT, and as "NAME EQU $XXXX" lines in the .STD file, which LIB can include.
        /// </summary>
        private void DumpSymbols()
        {
            List<SymbolTableEntry> symbols = new List<SymbolTableEntry>(symtbl.Values);
            // Ordinal order, so the listing, the SX lines and the .STD file list the symbols
            // alike.
            symbols.Sort(delegate (SymbolTableEntry x, SymbolTableEntry y) { return string.CompareOrdinal(x.name, y.name); });

            if (common.listing && common.fp_lst != null)
            {
                common.InsertHeader();
                common.fp_lst.Write("\nSymbol table\n\n");
            }

            int linelen = 0;
            foreach (SymbolTableEntry entry in symbols)
                linelen = Math.Max(linelen, entry.name.Length);

            // Number of symbols per listing row for an 80-column layout.
            int j = 80 / (linelen + 6);
            StringBuilder std = new StringBuilder();
            for (int i = 0; i < symbols.Count; i++)
            {
                // Only 16 bits are written, so a negative value shows as its two's complement: -1
                // as FFFF.
                int addr = symbols[i].addr & 0xFFFF;
                if (common.listing)
                {
                    if ((i % j) == 0)
                    {
                        common.fp_lst.Write("\n");
                        if (common.line_cnt++ > linesPerPage)
                            common.InsertHeader();
                    }
                    else
                        common.fp_lst.Write(" ");
                    common.fp_lst.Write("{0} {1:X4}", symbols[i].name.PadRight(linelen), addr);
                }
                if (common.obj)
                {
                    byte[] buff = Encoding.ASCII.GetBytes(string.Format("SX  {0:X4} {1}", addr, symbols[i].name.PadRight(linelen)));
                    common.fp_out.Write(buff, 0, buff.Length);
                    common.fp_out.Write(cr_lf, 0, 1);
                }
                std.AppendFormat("{0} EQU ${1:X4}\n", symbols[i].name, addr);
            }
            if (common.listing && common.fp_lst != null)
            {
                common.fp_lst.Write("\n");
                if (common.line_cnt++ > linesPerPage)
                    common.InsertHeader();
            }
            // An empty std_file writes no .STD file; a failed write is reported on the Output tab,
            // not thrown.
            if (common.std_file.Length > 0)
            {
                try
                {
                    File.WriteAllText(common.std_file, std.ToString());
                }
                catch (Exception e)
                {
                    common.MessageLineOut(string.Format("Couldn't open <{0}> for write: {1}", common.std_file, e.Message));
                }
            }
        }

        private class SymbolTableEntry
        {
            public string name;
            public int addr;
            public int defSeq;      /* line_seq of the line that defined it in pass 1 */
            public bool isSet;      /* defined by SET, so it may be set again */
        }

        /// <summary>
        /// Opcode table entry: mnemonic, opcode (0x10 and 0x11 pages carry the prefix in the high
        /// byte) or pseudo-op selector, and the attribute that chooses the assembly path.
        /// </summary>
        private class opctableEntry
        {
            public string opc;
            public int opval;
            public int opattr;
        };

        #region Assembler Constants
        /// <summary>
        /// The messages share one width so the source line after them starts in the same column.
        /// </summary>
        private const string UNDEFINED_SYMBOL = "Undefined symbol:        ";
        private const string ILLEGAL_OPERATOR = "Illegal Operator:        ";
        private const string ILLEGAL_OPCODE = "Illegal Opcode:          ";
        private const string MULTIPLY_DEFINED = "Multiply defined symbol: ";
        private const string LABEL_REQUIRED = "Label required:          ";
        private const string LABEL_NOT_ALLOWED = "Label not allowed:       ";
        private const string OUT_OF_RANGE = "Out of range:            ";

        private const int OPRLEN = 40;
        private const int COMMENT = -1;            /* return to indicate a comment line */
        private const int MAXOBJLEN = 32;          /* max data bytes in one S1 record */

        /* opcode attributes: the assembly path of each mnemonic */
        private const int INHERENT = 1;            /* no operand */
        private const int GEN8 = 2;                /* 8-bit immediate, direct, indexed, extended */
        private const int GEN16 = 3;               /* 16-bit immediate, direct, indexed, extended */
        private const int NOIMM = 4;               /* direct, indexed, extended: stores and JSR */
        private const int MEMORY = 5;              /* direct 0x, indexed 6x, extended 7x */
        private const int REL8 = 6;                /* short branch */
        private const int REL16 = 7;               /* long branch */
        private const int IMMONLY = 8;             /* ANDCC, ORCC, CWAI */
        private const int LEA = 9;                 /* indexed only */
        private const int TFREXG = 10;             /* register pair */
        private const int PSHPUL = 11;             /* register list */
        /// <summary>
        /// For PSOP entries opval selects a pseudo op, not an opcode.
        /// </summary>
        private const int PSOP = 0x8000;           /* pseudo op */

        /*	outline buffer and indexes for the virtual fields	*/
        private const int OFF_ADDR = 6;
        private const int OFF_OPC = 11;
        /// <summary>
        /// OFF_DATA lies inside the byte columns; only lines without bytes (EQU, SET, ORG, SETDP,
        /// END) list a value there.
        /// </summary>
        private const int OFF_DATA = 14;
        private const int OFF_LABEL = 34;
        private const int OFF_OPCODE = 50;
        private const int OFF_OPERAND = 58;
        private const int OFF_COMMENT = 75;
        /// <summary>
        /// AddToOutputLine drops text past the end of this buffer.
        /// </summary>
        char[] out_line = new char[256];

        int obj_cnt;			/* number of bytes in the S1 buffer */
        int obj_start;			/* address of the S1 buffer's first byte */
        byte[] obj_buff = new byte[MAXOBJLEN];
        int bin_cnt;			/* number of bytes in the binary block buffer */
        int bin_start;			/* address of the binary block's first byte */
        byte[] bin_buff = new byte[255];
        int tot_obj_cnt;		/* total object count for S1 records */
        int xfer_addr;			/* starting address of program */
        int opc_ptr;			/* pointer to the current opcode in optab */
        int pc;			        /* assembly program counter */
        int dp;                 /* direct page set by SETDP */
        int attr;	            /* attribute of the opcode */
        int base_opc;           /* opval of the opcode */
        int line_seq;           /* lines read so far in this pass */
        int linesPerPage;
        string obj_line;
        string line;
        string errorLine;
        /// <summary>
        /// Output lines end with a single line feed.
        /// </summary>
        byte[] cr_lf = new byte[] { 0x0A };

        /* the line being assembled */
        string label;
        string opcode;
        string comment;
        List<byte> code = new List<byte>();
        int listValue;          /* value listed for EQU, SET, ORG, SETDP and END, -1 for none */
        int listAddress;        /* address listed for RMB, -1 for none */
        int spaceLines;         /* blank lines SPC adds after the line */

        /* OS-9 module state */
        bool inModule;
        bool crcLine;           /* this line writes the module CRC */
        int crc;
        int storage;            /* module storage counter: RMB inside a module and '.' */

        Dictionary<string, SymbolTableEntry> symtbl = new Dictionary<string, SymbolTableEntry>();
        opctableEntry[] opctbl;

        /* operand evaluator globals */
        int oper_value;
        int oper_offset;
        bool forward;           /* a symbol not known yet at this line in pass 1 */
        #endregion

        #region Constructor
        public Asm6809()
        {
            common = new AssemblerCommon();
            // The table must stay sorted in ordinal order for FindOpCode's binary search. For
            // pseudo ops (PSOP) opval selects the case in DoPseudoOp.
            opctbl = new opctableEntry[] {
                new opctableEntry { opc = "ABX", opval = 0x3A, opattr = INHERENT },
                new opctableEntry { opc = "ADCA", opval = 0x89, opattr = GEN8 },
                new opctableEntry { opc = "ADCB", opval = 0xC9, opattr = GEN8 },
                new opctableEntry { opc = "ADDA", opval = 0x8B, opattr = GEN8 },
                new opctableEntry { opc = "ADDB", opval = 0xCB, opattr = GEN8 },
                new opctableEntry { opc = "ADDD", opval = 0xC3, opattr = GEN16 },
                new opctableEntry { opc = "ANDA", opval = 0x84, opattr = GEN8 },
                new opctableEntry { opc = "ANDB", opval = 0xC4, opattr = GEN8 },
                new opctableEntry { opc = "ANDCC", opval = 0x1C, opattr = IMMONLY },
                new opctableEntry { opc = "ASL", opval = 0x08, opattr = MEMORY },
                new opctableEntry { opc = "ASLA", opval = 0x48, opattr = INHERENT },
                new opctableEntry { opc = "ASLB", opval = 0x58, opattr = INHERENT },
                new opctableEntry { opc = "ASR", opval = 0x07, opattr = MEMORY },
                new opctableEntry { opc = "ASRA", opval = 0x47, opattr = INHERENT },
                new opctableEntry { opc = "ASRB", opval = 0x57, opattr = INHERENT },
                new opctableEntry { opc = "BCC", opval = 0x24, opattr = REL8 },
                new opctableEntry { opc = "BCS", opval = 0x25, opattr = REL8 },
                new opctableEntry { opc = "BEQ", opval = 0x27, opattr = REL8 },
                new opctableEntry { opc = "BGE", opval = 0x2C, opattr = REL8 },
                new opctableEntry { opc = "BGT", opval = 0x2E, opattr = REL8 },
                new opctableEntry { opc = "BHI", opval = 0x22, opattr = REL8 },
                new opctableEntry { opc = "BHS", opval = 0x24, opattr = REL8 },
                new opctableEntry { opc = "BITA", opval = 0x85, opattr = GEN8 },
                new opctableEntry { opc = "BITB", opval = 0xC5, opattr = GEN8 },
                new opctableEntry { opc = "BLE", opval = 0x2F, opattr = REL8 },
                new opctableEntry { opc = "BLO", opval = 0x25, opattr = REL8 },
                new opctableEntry { opc = "BLS", opval = 0x23, opattr = REL8 },
                new opctableEntry { opc = "BLT", opval = 0x2D, opattr = REL8 },
                new opctableEntry { opc = "BMI", opval = 0x2B, opattr = REL8 },
                new opctableEntry { opc = "BNE", opval = 0x26, opattr = REL8 },
                new opctableEntry { opc = "BPL", opval = 0x2A, opattr = REL8 },
                new opctableEntry { opc = "BRA", opval = 0x20, opattr = REL8 },
                new opctableEntry { opc = "BRN", opval = 0x21, opattr = REL8 },
                new opctableEntry { opc = "BSR", opval = 0x8D, opattr = REL8 },
                new opctableEntry { opc = "BVC", opval = 0x28, opattr = REL8 },
                new opctableEntry { opc = "BVS", opval = 0x29, opattr = REL8 },
                new opctableEntry { opc = "CLR", opval = 0x0F, opattr = MEMORY },
                new opctableEntry { opc = "CLRA", opval = 0x4F, opattr = INHERENT },
                new opctableEntry { opc = "CLRB", opval = 0x5F, opattr = INHERENT },
                new opctableEntry { opc = "CMPA", opval = 0x81, opattr = GEN8 },
                new opctableEntry { opc = "CMPB", opval = 0xC1, opattr = GEN8 },
                new opctableEntry { opc = "CMPD", opval = 0x1083, opattr = GEN16 },
                new opctableEntry { opc = "CMPS", opval = 0x118C, opattr = GEN16 },
                new opctableEntry { opc = "CMPU", opval = 0x1183, opattr = GEN16 },
                new opctableEntry { opc = "CMPX", opval = 0x8C, opattr = GEN16 },
                new opctableEntry { opc = "CMPY", opval = 0x108C, opattr = GEN16 },
                new opctableEntry { opc = "COM", opval = 0x03, opattr = MEMORY },
                new opctableEntry { opc = "COMA", opval = 0x43, opattr = INHERENT },
                new opctableEntry { opc = "COMB", opval = 0x53, opattr = INHERENT },
                new opctableEntry { opc = "CWAI", opval = 0x3C, opattr = IMMONLY },
                new opctableEntry { opc = "DAA", opval = 0x19, opattr = INHERENT },
                new opctableEntry { opc = "DB", opval = 2, opattr = PSOP },
                new opctableEntry { opc = "DEC", opval = 0x0A, opattr = MEMORY },
                new opctableEntry { opc = "DECA", opval = 0x4A, opattr = INHERENT },
                new opctableEntry { opc = "DECB", opval = 0x5A, opattr = INHERENT },
                new opctableEntry { opc = "DW", opval = 5, opattr = PSOP },
                new opctableEntry { opc = "EMOD", opval = 18, opattr = PSOP },
                new opctableEntry { opc = "END", opval = 0, opattr = PSOP },
                new opctableEntry { opc = "EORA", opval = 0x88, opattr = GEN8 },
                new opctableEntry { opc = "EORB", opval = 0xC8, opattr = GEN8 },
                new opctableEntry { opc = "EQU", opval = 1, opattr = PSOP },
                new opctableEntry { opc = "EXG", opval = 0x1E, opattr = TFREXG },
                new opctableEntry { opc = "FCB", opval = 2, opattr = PSOP },
                new opctableEntry { opc = "FCC", opval = 3, opattr = PSOP },
                new opctableEntry { opc = "FCCS", opval = 13, opattr = PSOP },
                new opctableEntry { opc = "FCS", opval = 4, opattr = PSOP },
                new opctableEntry { opc = "FDB", opval = 5, opattr = PSOP },
                new opctableEntry { opc = "INC", opval = 0x0C, opattr = MEMORY },
                new opctableEntry { opc = "INCA", opval = 0x4C, opattr = INHERENT },
                new opctableEntry { opc = "INCB", opval = 0x5C, opattr = INHERENT },
                new opctableEntry { opc = "INCL", opval = 6, opattr = PSOP },
                new opctableEntry { opc = "JMP", opval = 0x0E, opattr = MEMORY },
                new opctableEntry { opc = "JSR", opval = 0x8D, opattr = NOIMM },
                new opctableEntry { opc = "LBCC", opval = 0x1024, opattr = REL16 },
                new opctableEntry { opc = "LBCS", opval = 0x1025, opattr = REL16 },
                new opctableEntry { opc = "LBEQ", opval = 0x1027, opattr = REL16 },
                new opctableEntry { opc = "LBGE", opval = 0x102C, opattr = REL16 },
                new opctableEntry { opc = "LBGT", opval = 0x102E, opattr = REL16 },
                new opctableEntry { opc = "LBHI", opval = 0x1022, opattr = REL16 },
                new opctableEntry { opc = "LBHS", opval = 0x1024, opattr = REL16 },
                new opctableEntry { opc = "LBLE", opval = 0x102F, opattr = REL16 },
                new opctableEntry { opc = "LBLO", opval = 0x1025, opattr = REL16 },
                new opctableEntry { opc = "LBLS", opval = 0x1023, opattr = REL16 },
                new opctableEntry { opc = "LBLT", opval = 0x102D, opattr = REL16 },
                new opctableEntry { opc = "LBMI", opval = 0x102B, opattr = REL16 },
                new opctableEntry { opc = "LBNE", opval = 0x1026, opattr = REL16 },
                new opctableEntry { opc = "LBPL", opval = 0x102A, opattr = REL16 },
                new opctableEntry { opc = "LBRA", opval = 0x16, opattr = REL16 },
                new opctableEntry { opc = "LBRN", opval = 0x1021, opattr = REL16 },
                new opctableEntry { opc = "LBSR", opval = 0x17, opattr = REL16 },
                new opctableEntry { opc = "LBVC", opval = 0x1028, opattr = REL16 },
                new opctableEntry { opc = "LBVS", opval = 0x1029, opattr = REL16 },
                new opctableEntry { opc = "LDA", opval = 0x86, opattr = GEN8 },
                new opctableEntry { opc = "LDB", opval = 0xC6, opattr = GEN8 },
                new opctableEntry { opc = "LDD", opval = 0xCC, opattr = GEN16 },
                new opctableEntry { opc = "LDS", opval = 0x10CE, opattr = GEN16 },
                new opctableEntry { opc = "LDU", opval = 0xCE, opattr = GEN16 },
                new opctableEntry { opc = "LDX", opval = 0x8E, opattr = GEN16 },
                new opctableEntry { opc = "LDY", opval = 0x108E, opattr = GEN16 },
                new opctableEntry { opc = "LEAS", opval = 0x32, opattr = LEA },
                new opctableEntry { opc = "LEAU", opval = 0x33, opattr = LEA },
                new opctableEntry { opc = "LEAX", opval = 0x30, opattr = LEA },
                new opctableEntry { opc = "LEAY", opval = 0x31, opattr = LEA },
                new opctableEntry { opc = "LIB", opval = 6, opattr = PSOP },
                new opctableEntry { opc = "LSL", opval = 0x08, opattr = MEMORY },
                new opctableEntry { opc = "LSLA", opval = 0x48, opattr = INHERENT },
                new opctableEntry { opc = "LSLB", opval = 0x58, opattr = INHERENT },
                new opctableEntry { opc = "LSR", opval = 0x04, opattr = MEMORY },
                new opctableEntry { opc = "LSRA", opval = 0x44, opattr = INHERENT },
                new opctableEntry { opc = "LSRB", opval = 0x54, opattr = INHERENT },
                new opctableEntry { opc = "MOD", opval = 17, opattr = PSOP },
                new opctableEntry { opc = "MUL", opval = 0x3D, opattr = INHERENT },
                new opctableEntry { opc = "NAM", opval = 7, opattr = PSOP },
                new opctableEntry { opc = "NEG", opval = 0x00, opattr = MEMORY },
                new opctableEntry { opc = "NEGA", opval = 0x40, opattr = INHERENT },
                new opctableEntry { opc = "NEGB", opval = 0x50, opattr = INHERENT },
                new opctableEntry { opc = "NOP", opval = 0x12, opattr = INHERENT },
                new opctableEntry { opc = "OPT", opval = 8, opattr = PSOP },
                new opctableEntry { opc = "ORA", opval = 0x8A, opattr = GEN8 },
                new opctableEntry { opc = "ORB", opval = 0xCA, opattr = GEN8 },
                new opctableEntry { opc = "ORCC", opval = 0x1A, opattr = IMMONLY },
                new opctableEntry { opc = "ORG", opval = 9, opattr = PSOP },
                new opctableEntry { opc = "OS9", opval = 19, opattr = PSOP },
                new opctableEntry { opc = "PAG", opval = 10, opattr = PSOP },
                new opctableEntry { opc = "PSHS", opval = 0x34, opattr = PSHPUL },
                new opctableEntry { opc = "PSHU", opval = 0x36, opattr = PSHPUL },
                new opctableEntry { opc = "PULS", opval = 0x35, opattr = PSHPUL },
                new opctableEntry { opc = "PULU", opval = 0x37, opattr = PSHPUL },
                new opctableEntry { opc = "RMB", opval = 11, opattr = PSOP },
                new opctableEntry { opc = "ROL", opval = 0x09, opattr = MEMORY },
                new opctableEntry { opc = "ROLA", opval = 0x49, opattr = INHERENT },
                new opctableEntry { opc = "ROLB", opval = 0x59, opattr = INHERENT },
                new opctableEntry { opc = "ROR", opval = 0x06, opattr = MEMORY },
                new opctableEntry { opc = "RORA", opval = 0x46, opattr = INHERENT },
                new opctableEntry { opc = "RORB", opval = 0x56, opattr = INHERENT },
                new opctableEntry { opc = "RTI", opval = 0x3B, opattr = INHERENT },
                new opctableEntry { opc = "RTS", opval = 0x39, opattr = INHERENT },
                new opctableEntry { opc = "SBCA", opval = 0x82, opattr = GEN8 },
                new opctableEntry { opc = "SBCB", opval = 0xC2, opattr = GEN8 },
                new opctableEntry { opc = "SET", opval = 14, opattr = PSOP },
                new opctableEntry { opc = "SETDP", opval = 15, opattr = PSOP },
                new opctableEntry { opc = "SEX", opval = 0x1D, opattr = INHERENT },
                new opctableEntry { opc = "SPC", opval = 16, opattr = PSOP },
                new opctableEntry { opc = "STA", opval = 0x87, opattr = NOIMM },
                new opctableEntry { opc = "STB", opval = 0xC7, opattr = NOIMM },
                new opctableEntry { opc = "STD", opval = 0xCD, opattr = NOIMM },
                new opctableEntry { opc = "STS", opval = 0x10CF, opattr = NOIMM },
                new opctableEntry { opc = "STU", opval = 0xCF, opattr = NOIMM },
                new opctableEntry { opc = "STX", opval = 0x8F, opattr = NOIMM },
                new opctableEntry { opc = "STY", opval = 0x108F, opattr = NOIMM },
                new opctableEntry { opc = "SUBA", opval = 0x80, opattr = GEN8 },
                new opctableEntry { opc = "SUBB", opval = 0xC0, opattr = GEN8 },
                new opctableEntry { opc = "SUBD", opval = 0x83, opattr = GEN16 },
                new opctableEntry { opc = "SWI", opval = 0x3F, opattr = INHERENT },
                new opctableEntry { opc = "SWI2", opval = 0x103F, opattr = INHERENT },
                new opctableEntry { opc = "SWI3", opval = 0x113F, opattr = INHERENT },
                new opctableEntry { opc = "SYNC", opval = 0x13, opattr = INHERENT },
                new opctableEntry { opc = "TFR", opval = 0x1F, opattr = TFREXG },
                new opctableEntry { opc = "TST", opval = 0x0D, opattr = MEMORY },
                new opctableEntry { opc = "TSTA", opval = 0x4D, opattr = INHERENT },
                new opctableEntry { opc = "TSTB", opval = 0x5D, opattr = INHERENT },
                new opctableEntry { opc = "TTL", opval = 7, opattr = PSOP },
                new opctableEntry { opc = "USE", opval = 6, opattr = PSOP },
                new opctableEntry { opc = "WIDTH", opval = 12, opattr = PSOP },            };
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Runs a full two-pass build of the project file, called by frmMain's Project > Build.
        /// The two false flags and the 0 are never anything else. Always returns 0; errors go to
        /// the Output tab and the listing.
        /// </summary>
        public Int64 Compile(String makeFileName, bool outputObject, bool unusedFalse1, bool unusedFalse2, bool noObjectFile, bool outputListing,
            int os9Module, bool noSymbols, bool upperCaseOnly, int pageLength, int pageWidth, int unusedZero, bool sourceIsFromWhimsical, List<string> excludeFromBuild)
        {
            int totalFiles;

            common.hdr_str = "6809Assembler 6809 Assembler (c) 1988-2013 Ixnenia Consulting Services";
            common.makeFilePath = Path.GetDirectoryName(makeFileName);

            // noObjectFile overrides outputObject.
            common.obj = outputObject && !noObjectFile;
            common.listing = outputListing;
            common.syms = !noSymbols;
            common.uc_only = upperCaseOnly;
            common.sourceIsFromWhimsical = sourceIsFromWhimsical;
            common.modemod = os9Module != 0;
            common.this_file = "";
            common.title = "";

            linesPerPage = pageLength;
            common.page_width = pageWidth;
            // gap depends on hdr_str's length, so hdr_str is set first.
            common.gap = common.page_width - common.hdr_str.Length - (OFF_OPC);

            obj_cnt = 0;
            bin_cnt = 0;
            tot_obj_cnt = 0;
            xfer_addr = 0;
            // The symbol table is cleared only here; pass 2 relies on the values pass 1 left in
            // it.
            symtbl.Clear();

            common.pass = 0;
            common.line_cnt = 0;
            common.page = 0;
            common.curr_file = 0;
            common.tot_errors = 0;
            common.errors = 0;
            // Every include level's line counter starts at 0.
            for (int i = 0; i < common.NUM_INCL; i++)
                common.line_num[i] = 0;

            common.OpenOutputFiles(makeFileName);

            if (frmMain.stopBuild == false)
            {
                common.MessageLineOut("Compiling Pass 1");
                totalFiles = common.GetFileCount(makeFileName);
                pass1(totalFiles, makeFileName, excludeFromBuild);
                if (frmMain.stopBuild == false)
                {
                    common.MessageLineOut("Compiling Pass 2");
                    pass2(totalFiles, makeFileName, excludeFromBuild);
                }
            }
            common.MessageLineOut(frmMain.stopBuild ? "User Aborted" : "Done");
            return 0;
        }
        #endregion
    }
}
