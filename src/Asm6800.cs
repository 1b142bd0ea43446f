/*
 * Assembles 6800 source files listed in a project file in two passes, producing a listing, S1/S9
 * object records and a binary image. Compile resets shared state and runs pass1. pass1 reads the
 * lines, following included files through the common.fp stack, parses each with ParseLine, sizes
 * it with AssembleLine and records labels while advancing pc by num_bytes. pass2 sorts the symbol
 * table, rereads the same lines and emits bytes through InsertInObjectFile, which then advances
 * pc. Per-line fields and evaluator globals are shared by all steps, so both passes must give each
 * line the same size for labels to agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace _680xAssembler
{
    /// <summary>
    /// Keeps every piece of assembler state in instance fields: the current line and its parsed
    /// fields, the expression results, the program counter, the symbol table and the object buffer.
    /// Compile reinitialises them before each build, and the per-line fields are overwritten on
    /// each line, so methods must run in the order the pass loops call them.
    /// </summary>
    class Asm6800
    {
        /// <summary>
        /// Shared context created by the constructor. Besides options and output streams, it
        /// carries the current operand text, the pass number, the list of open input files in fp
        /// with curr_file as the index being read, per-file line counters and the error log.
        /// </summary>
        public AssemblerCommon common;
        
        #region private stuff
        // local functions
        private bool IsSpecial(char c)
        {
            // Returns true for the characters that end a symbol name in an operand: NUL, comma and
            // the four arithmetic operators. Both symbol lookups stop copying there, so in
            // "COUNT+1" only "COUNT" is looked up and oper_offset is left on the '+'.
            switch (c)
            {
                case '\0':
                case ',':
                case '+':
                case '-':
                case '*':
                case '/':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pass-2 lookup by binary search of symtbl, which pass2 has sorted by name with the same
        /// CompareTo ordering used here. It copies the name up to the first special character,
        /// advancing oper_offset past it so the caller continues after the symbol. A hit clears
        /// undefined and sets forward from the definition line; a miss returns 0 with undefined
        /// still set. An empty table returns 0 at once without moving oper_offset.
        /// </summary>
        private int GetSymbolValue(string str)
        {
            int high, low;
            int temp = 0;
            int i, k;
            string localstr = "";
            String compstr = "";
            // undefined is set before anything else and cleared only on a hit, so callers can test
            // it right after the call; the direct-mode decisions also read it.
            undefined = true;
            if (sym_count == 0)
                return 0;			/* no symbols */
            low = 0;
            high = sym_count - 1;

            for (i = 0; i < str.Length; i++)
            {
                if (IsSpecial(str[i])) break;
                // Under uc_only both the key and each table name are upper-cased before comparing,
                // so "loop" finds "LOOP"; AddSymbol already stores names upper-cased in that mode.
                if (common.uc_only)
                    localstr += str[i].ToString().ToUpper();
                else
                    localstr += str[i].ToString();
                // oper_offset moves with each copied character, so it ends on the terminator after
                // the name and EvaluateExpression carries on from the next operator.
                oper_offset++;
            }

            /* now do the search */
            while ((low <= high) && (high != -1))
            {
                // Example with names A, LOOP, START and key START: k = 1 compares LOOP, which
                // sorts lower, so low becomes 2; k = 2 then matches.
                k = (low + high) / 2;	/* get mid point */
                if (common.uc_only)
                    compstr = symtbl[k].name.ToUpper();
                else
                    compstr = symtbl[k].name;

                // A positive result means the table name sorts after the key, so the search
                // continues in the lower half.
                temp = compstr.CompareTo(localstr);

                if (temp == 0)		/* symbol found */
                {
                    undefined = false;
                    // A symbol defined on a later line was still undefined here in pass 1.
                    forward = symtbl[k].line > line_seq;
                    // The stored value is the pc at the definition for a code label and the
                    // evaluated operand for EQU.
                    return symtbl[k].addr;	/* symbol found exit routine */
                }
                if (temp > 0)			/* upper part of table */
                    high = k - 1;
                else if (temp < 0)		/* lower part of table */
                    low = k + 1;
            }

            /* could not find symbol */
            return 0;
        }

        /* search SORTED symbol table Only while first pass  */
        private int SymbolLookup(string str)
        {
            // Pass-1 lookup: a linear scan over the first sym_count entries with exact string
            // equality, since the table is still in definition order. A name not defined yet
            // returns 0 with undefined set; CheckDirectMode and EvaluateExpression's closing mode
            // choice read that flag. Unlike GetSymbolValue it does not touch forward.
            int i;
            string localstr = "";
            int val = 0;

            for (i = 0; i < str.Length; i++)
            {
                if (IsSpecial(str[i])) break;
                localstr += str[i];
                oper_offset++;
            }

            // Upper-casing the copied name matches AddSymbol, which stores names upper-cased under
            // uc_only; without that option the match is case-sensitive.
            if (common.uc_only)
                localstr = localstr.ToUpper();

            undefined = true;

            // The scan stops at sym_count, not at the list's length, because Compile pre-fills the
            // list with NUMSYMS blank entries.
            for (i = 0; i < sym_count; i++)
            {
                if (symtbl[i].name == localstr)
                {
                    val = symtbl[i].addr;
                    undefined = false;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// ASCII-only hex digit test used by ConvertOperand for base 16.
        /// </summary>
        private bool isxdigit(char c)
        {
            if ((c >= '0' && c <= '9')
                || (c >= 'A' && c <= 'F')
                || (c >= 'a' && c <= 'f'))
                return true;
            return false;
        }

        /// <summary>
        /// ASCII decimal digit test; EvaluateExpression also uses it to decide whether the next
        /// term is a number or a symbol name.
        /// </summary>
        private bool isdigit(char c)
        {
            if (c >= '0' && c <= '9')
                return true;
            return false;
        }

        /* convert an integer operand */
        private int ConvertOperand(int numericbase)
        {
            // Reads the longest run of digits valid for numericbase from common.operand at
            // oper_offset, advancing oper_offset past them, then folds them into an int. Base 16
            // accepts 0-9 and a-f or A-F, base 10 accepts decimal digits, and base 2 or any other
            // base accepts only 0 and 1. No digits gives 0. Base 0, a character constant, is
            // handled by the caller and does not reach here.
            int value = 0, len, i;
            string local = "";
            char c;
            switch (numericbase)
            {
                case (16):					/* Hex number */
                    while (oper_offset < common.operand.Length)
                    {
                        if (isxdigit(common.operand[oper_offset]))
                            local += common.operand[oper_offset++];
                        else break;
                    }
                    break;
                case (10):					/* decimal number */
                    while (oper_offset < common.operand.Length)
                    {
                        if (isdigit(common.operand[oper_offset]))
                            local += common.operand[oper_offset++];
                        else break;
                    }
                    break;
                case (2):
                default:
                    while (oper_offset < common.operand.Length)
                    {
                        if (common.operand[oper_offset] == '0' || common.operand[oper_offset] == '1')
                            local += common.operand[oper_offset++];
                        else break;
                    }
                    
                    break;
            }
            /*
            * now local holds the digits of
            * the integer operand -- convert it to internal form 
            */
            value = 0;
            len = local.Length;
            for (i = 0; i < len; i++)
            {
                c = local[i];
                // Letters are moved to follow '9' so that subtracting '0' gives 10 to 15: clearing
                // bit 0x20 upper-cases, and 'F' then becomes '9' + 6, which yields 15. For "1F" in
                // base 16 the loop computes 1, then 1 * 16 + 15 = 31.
                if (c > '9')
                {
                    /* convert to upper case */
                    c = (char)(c & (~0x20));
                    /* adjust */
                    c = (char)(c - 'A' + '9' + 1);
                }
                c = (char)(c - '0');	/* ascii to binary */
                // Each digit multiplies the running value by the base and adds itself, so "101" in
                // base 2 goes 1, 2, 5.
                value = (value * numericbase) + c;
            }
            return value;
        }

        /// <summary>
        /// Evaluates common.operand from offset into oper_value strictly left to right with no
        /// precedence, so "2+3*4" gives 20. On a fresh operand the first character also picks
        /// addr_mode: '#' immediate, '&lt;' direct, '&gt;' or '!' forced extended, '*' starts from
        /// pc, anything else extended. '$', '%' and a quote select hex, binary or character terms,
        /// a leading digit selects decimal, and anything else is read as a symbol. Callers read
        /// oper_value, addr_mode, forced and oper_offset afterwards.
        /// </summary>
        private void EvaluateExpression(int offset)
        {
            char op = '+';
            char c;
            int divisor;
            // oper_offset is a field because ConvertOperand and the symbol lookups advance it;
            // DoConstant reads it after each call to find where the next comma-separated item
            // begins.
            oper_offset = offset;
            oper_value = 0;

            // forced starts false on each call and only a '>' or '!' prefix sets it. After the
            // loop, a defined, backward-referenced extended value from 0 to 127 becomes DIRECT
            // unless forced or the opcode is JMP or JSR, whose encoder IndexedExtended has no
            // direct case; CheckDirectMode later widens this to 255 for the opcodes that call it.
            forced = false;
            // Inherent lines (addr_mode INHERENT, set by ParseLine for an A/B modifier) skip
            // evaluation and keep oper_value 0.
            if (addr_mode != INHERENT)
            {
                // The prefix switch runs only for a call starting at offset 0 with a non-empty
                // operand, so DoConstant's calls for the second and later FCB or FDB items leave
                // addr_mode as the first item set it.
                if ((common.operand.Length > 0) && (oper_offset == 0))
                {
                    switch (common.operand[0])
                    {
                        case '#':
                            addr_mode = IMMED;
                            oper_offset++;
                            break;
                        case '<':
                            addr_mode = DIRECT;
                            oper_offset++;
                            break;
                        case '>':
                        case '!':
                            forced = true;
                            addr_mode = ASM_EXTENDED;
                            oper_offset++;
                            break;
                        case '*':
                            addr_mode = ASM_EXTENDED;
                            // "*" alone gives the line's own address, and "*+4" gives pc + 4
                            // because the loop then applies the remaining terms to this starting
                            // value.
                            oper_value = pc;
                            oper_offset++;
                            break;
                        default:
                            addr_mode = ASM_EXTENDED;
                            break;
                    }
                }
                // Each iteration reads one term: an optional operator or base prefix, then a
                // number, character or symbol, then checks the character after it. Trace of
                // "#$10+2": '#' sets immediate, '$' selects hex, "10" adds 16, '+' becomes op, and
                // '2' adds 2 for 18.
                while (oper_offset < common.operand.Length)
                {
                    c = common.operand[oper_offset];

                    switch (c)
                    {
                        // A comma ends the expression in INDEXED mode, so "5,X" assembles as
                        // indexed with offset 5; the index register name after the comma is not
                        // read.
                        case ',':		//offset, comma symbol.
                            // This path returns before the closing direct-mode decision, so an
                            // indexed operand keeps INDEXED with oper_value as its offset; "5,X"
                            // gives offset 5 and ",X" offset 0.
                            addr_mode = INDEXED;
                            oper_offset++;
                            return;
                        case '+':
                        case '-':
                        case '*':
                        case '/':
                            op = common.operand[oper_offset++];
                            break;
                        case '$':
                            // A prefix only sets oper_base and steps over itself; ConvertOperand
                            // below reads the digits.
                            oper_base = 16;
                            oper_offset++;
                            break;
                        case '%':
                            oper_base = 2;
                            oper_offset++;
                            break;
                        case '\'':
                            // A quote selects a character term: the code of the next character is
                            // combined with the running value, so "'A" yields 65.
                            oper_base = 0;
                            oper_offset++;
                            break;
                        default:
                            oper_base = 10;
                            break;
                    }
                    // A term is numeric when it starts with a digit or a hex or character prefix
                    // was just read; otherwise the text from oper_offset is taken as a symbol
                    // name. A '%' prefix counts as numeric only when a digit follows it.
                    if (((common.operand.Length > oper_offset) && isdigit(common.operand[oper_offset])) || oper_base == 16 || oper_base == 0)
                    {
                        switch (op)
                        {
                            case '+':
                                // With '+', a quote at the very end of the operand adds a space
                                // (32) instead of reading past the text.
                                if (oper_base != 0)
                                    oper_value += ConvertOperand(oper_base);
                                else if (common.operand.Length > oper_offset)
                                    oper_value += common.operand[oper_offset++];
                                else
                                    oper_value += ' ';
                                break;
                            case '*':
                                if (oper_base != 0)
                                    oper_value *= ConvertOperand(oper_base);
                                else
                                    oper_value *= common.operand[oper_offset++];
                                break;
                            case '/':
                                if (oper_base != 0)
                                    oper_value /= ConvertOperand(oper_base);
                                else
                                    oper_value /= common.operand[oper_offset++];
                                break;
                            case '-':
                                if (oper_base != 0)
                                    oper_value -= ConvertOperand(oper_base);
                                else
                                    oper_value -= common.operand[oper_offset++];
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (op)
                        {
                            case '+':
                                // Pass 1 uses the linear SymbolLookup because the table is
                                // unsorted then; an unknown name counts as 0 so the line can still
                                // be sized. Pass 2 uses the binary search and reports names that
                                // are still unknown.
                                if (common.pass == 1)
                                {
                                    oper_value += SymbolLookup(common.operand.Substring(oper_offset));
                                }
                                else
                                {
                                    oper_value += GetSymbolValue(common.operand.Substring(oper_offset));
                                    if (undefined)
                                    {
                                        string temp;
                                        // Each report is the current file's line number in five
                                        // digits, a colon, a padded message constant and the
                                        // source line, passed to common.LogError; the other
                                        // reports in this class follow the same pattern.
                                        temp = string.Format(" {0:D5}: ", common.line_num[common.curr_file]);
                                        temp += UNDEFINED_SYMBOL;
                                        errorLine = line;
                                        temp += errorLine;
                                        common.LogError(temp);
                                    }
                                }
                                break;
                            case '*':
                                if (common.pass == 1)
                                {
                                    oper_value *= SymbolLookup(common.operand.Substring(oper_offset));
                                }
                                else
                                {
                                    oper_value *= GetSymbolValue(common.operand.Substring(oper_offset));
                                    if (undefined)
                                    {
                                        string temp;
                                        temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                                        temp += UNDEFINED_SYMBOL;
                                        errorLine = line;
                                        temp += errorLine;
                                        common.LogError(temp);
                                    }
                                }
                                break;
                            case '/':
                                if (common.pass == 1)
                                {
                                    // Division by a symbol whose value is 0 is skipped, so the
                                    // running value is left unchanged rather than throwing. The
                                    // symbol is looked up once, since the lookup moves oper_offset.
                                    divisor = SymbolLookup(common.operand.Substring(oper_offset));
                                    if (divisor != 0)
                                        oper_value /= divisor;
                                }
                                else
                                {
                                    // In pass 2 an undefined divisor also evaluates to 0; it is
                                    // skipped and reported.
                                    divisor = GetSymbolValue(common.operand.Substring(oper_offset));
                                    if (divisor != 0)
                                        oper_value /= divisor;
                                    if (undefined)
                                    {
                                        string temp;
                                        temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                                        temp += UNDEFINED_SYMBOL;
                                        errorLine = line;
                                        temp += errorLine;
                                        common.LogError(temp);

                                    }
                                }
                                break;
                            case '-':
                                if (common.pass == 1)
                                {
                                    oper_value -= SymbolLookup(common.operand.Substring(oper_offset));
                                }
                                else
                                {
                                    oper_value -= GetSymbolValue(common.operand.Substring(oper_offset));
                                    if (undefined)
                                    {
                                        string temp;
                                        temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                                        temp += UNDEFINED_SYMBOL;
                                        errorLine = line;
                                        temp += errorLine;
                                        common.LogError(temp);
                                    }
                                }
                                break;
                        }
                    }
                    /* check for an illegal operator or comma */
                    if (oper_offset < common.operand.Length)
                    {
                        // The character after a term is consumed here. An operator becomes op for
                        // the next term; a comma or NUL either ends a pseudo-op item, leaving
                        // oper_offset past it for DoConstant, or is stepped back over so the loop
                        // sees the comma and switches to indexed mode. Any other character is
                        // reported in pass 2.
                        switch (op = (common.operand[oper_offset++]))
                        {
                            case '+':
                            case '*':
                            case '/':
                            case '-':
                            case ('\''):
                                break;
                            case ',':
                            case '\0':
                                // For "1,2,3" under FCB the first call returns with oper_offset at
                                // 2, on the '2'.
                                if ((attr & PSOP) != 0) /* pseudo op */
                                    return;
                                else
                                    oper_offset--;
                                break;
                            default:
                                // Only pass 2 reports it, so each bad operator is logged once.
                                if (common.pass == 2)
                                {
                                    string temp;
                                    temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                                    temp += ILLEGAL_OPERATOR;
                                    errorLine = line;
                                    temp += errorLine;
                                    common.LogError(temp);
                                }
                                break;
                        }
                    }
                    else if ((attr & PSOP) != 0) /* pseudo op */
                        return;
                }

                /* decide address mode if not taken care of */
                if ((addr_mode == ASM_EXTENDED) && (oper_value < 128) && (oper_value >= 0) && (forced == false) && (opcode.ToUpper() != "JMP") && (opcode.ToUpper() != "JSR") && (undefined == false) && (forward == false))
                    addr_mode = DIRECT;
            }
        }

        /// <summary>
        /// Binary search of opctbl for the upper-cased mnemonic, so opcodes are case-insensitive;
        /// it returns the table index or -1. The indices are unsigned, so when mid is 0 and the key
        /// sorts lower it returns -1 directly instead of computing mid - 1, which would wrap.
        /// Example: "ldaa" becomes "LDAA", is found, and ParseLine reads that row's opval and
        /// opattr.
        /// </summary>
        private int FindOpCode(string str)
        {
            uint low, high, mid;
            string localstr;

            localstr = str.ToUpper();

            low = 0;
            high = NUMOPC - 1;

            /* do a binary search of opcode */
            while (low <= high)
            {
                mid = (low + high) / 2;
                if ((opctbl[mid].opc == localstr))
                    return (int)mid;
                if ((opctbl[mid].opc).CompareTo(localstr) > 0)
                    if (mid > 0)
                        high = mid - 1;
                    else
                        return -1;
                else if ((opctbl[mid].opc).CompareTo(localstr) < 0)
                    low = mid + 1;
            }
            return -1;
        }

        /* returns 1 if x > y, 0 if x = y, and -1 if x < y */
        private int Compare(int x, int y)
        {
            // Three-way comparison of two table entries by name with string.CompareTo, the same
            // ordering that GetSymbolValue's binary search relies on.
            int ret = -1;
            namex = symtbl[x].name;
            namey = symtbl[y].name;
            if (namex.CompareTo(namey) == 0)
                ret = 0;
            else if (namex.CompareTo(namey) > 0)
                ret = 1;
            return ret;
        }

        /// <summary>
        /// Exchanges the name, value and line of two entries field by field through the shared temp
        /// entry, so each list slot keeps its own object and only the contents move.
        /// </summary>
        private void Swap(int x, int y)
        {
            temp.name = symtbl[x].name;
            temp.addr = symtbl[x].addr;
            temp.line = symtbl[x].line;
	
	        symtbl[x].name = symtbl[y].name;
	        symtbl[x].addr = symtbl[y].addr;
	        symtbl[x].line = symtbl[y].line;
	
	        symtbl[y].name = temp.name;
	        symtbl[y].addr = temp.addr;
	        symtbl[y].line = temp.line;
        }

        /* move all elements smaller than symtbl[lb] to left of lb */
        private int ReArrange(int lb, int ub)
        {
            // Quicksort partition in which the pivot value moves: it starts at lb, ub steps down
            // past names not below it and a swap puts the pivot at ub, then lb steps up past names
            // not above it and a swap puts it back at lb. The loop ends when the indices meet on
            // the pivot's final slot. Example [C, A, B]: B and C swap giving [B, A, C], lb walks
            // to 2, and 2 is returned.
            do
            {
                while ((ub > lb) && (Compare(ub, lb) >= 0))
                {
                    ub--;
                }
                if (ub != lb)
                {
                    Swap(ub, lb);
                    while ((lb < ub) && (Compare(lb, ub) <= 0))
                    {
                        lb++;
                    }
                    if (lb != ub)
                        Swap(lb, ub);
                }
            } while (lb != ub);
            return lb;
        }

        /// <summary>
        /// Recursive quicksort of symtbl[lb..ub] by name. pass2 calls it once over the first
        /// sym_count entries before any lookup, because GetSymbolValue's binary search needs sorted
        /// names. A pivot landing at index 0 has nothing to its left, so only the right part is
        /// sorted then.
        /// </summary>
        private void SortSymbolTable(int lb, int ub)
        {
            int mid;
            if (lb >= ub)
                return;
            if ((mid = ReArrange(lb, ub)) != 0)
                SortSymbolTable(lb, mid - 1);
            SortSymbolTable(mid + 1, ub);
        }


        /// <summary>
        /// Empties the parsed fields before each parse so a field missing from this line cannot
        /// keep the previous line's label, modifier, operand or comment.
        /// </summary>
        private void ClearBuffer()
        {
            label = "";
            opcode = "";
            modifier = "";
            common.operand = "";
            comment = "";
        }

        /* move a null delimited item, stop at newline */
        private string MoveItem(string source, out string dest)
        {
            // Copies characters up to the first space, tab, newline or NUL into dest and returns
            // the rest starting at that delimiter. Example: "LDAA #1 ;x" gives dest "LDAA" and
            // returns " #1 ;x", so callers follow it with SkipSpaces. Text without a delimiter is
            // copied whole and an empty remainder is returned.
            int i;

            dest = "";

            for (i = 0; i < source.Length; i++)
            {
                if (source[i] == ' ' || source[i] == '\n' || source[i] == '\t' || source[i] == 0)
                {
                    break;
                }
                dest += source[i];
            }
            return source.Substring(i);
        }

        /* skip white spaces until non-white character found */
        private string SkipSpaces(string str)
        {
            // Returns str without its leading spaces and tabs, or an empty string if it holds
            // nothing else; other whitespace such as a newline is kept.
            String retVal = "";
            bool found = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (found)
                    retVal += str[i];
                else
                {
                    if (str[i] != ' ' && str[i] != '\t')
                    {
                        retVal += str[i];
                        found = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Splits line into label, opcode, modifier, operand and comment, looks the opcode up and
        /// sets opc_ptr, attr and base_opc for AssembleLine. A non-blank first column starts a
        /// label; a newline, '*' or ';' there, or ';' as the first non-blank of an indented line,
        /// makes a comment line and returns COMMENT, while other lines return 1. For register-form
        /// opcodes followed by A or B it also sets addr_mode to INHERENT.
        /// </summary>
        private int ParseLine()
        {
            char c;
            int i;
            string temp = line;

            ClearBuffer();

            if (line.Length > 0)
            {
                switch (line[0])
                {
                    case '\n':
                    case '*':
                    case ';':
                        return COMMENT;
                    case ' ':
                    case '\t':
                        // Callers only parse lines that are non-empty after Trim, so the text left
                        // after skipping blanks has at least one character for temp[0].
                        temp = SkipSpaces(temp);
                        if (temp[0] == ';')
                            return COMMENT;
                        break;
                    /* get the symbol (if any) */
                    default:
                        // The label is everything up to the first blank, colon included; AddSymbol
                        // strips trailing colons when it stores the name.
                        temp = MoveItem(line, out label);
                        temp = SkipSpaces(temp);
                        break;
                }
                // A line holding only a label is treated as "EQU *", so the label takes the
                // current pc value.
                if (temp.Length > 0)
                {
                    temp = MoveItem(temp, out opcode);
                    temp = SkipSpaces(temp);
                }
                else
                {
                    opcode = "EQU";
                    common.operand = "*";
                }
                // FCB and FDB lists may have a blank after each comma; removing one space or tab
                // there keeps "1, 2" a single token that MoveItem will not cut short. DB and DW
                // lists are not rewritten.
                if (opcode.ToLower() == "fcb" || opcode.ToLower() == "fdb")
                {
                    temp = temp.Replace(", ", ",");
                    temp = temp.Replace(",\t",",");
                }
                // A miss leaves opc_ptr at -1, which the pass loops test to skip assembling the
                // line.
                if ((opc_ptr = FindOpCode(opcode)) >= 0)
                {
                    attr = opctbl[opc_ptr].opattr;
                    base_opc = opctbl[opc_ptr].opval;

                    /* get modifier if any */
                    if ((attr & MODIFIER) > 0)
                    {
                        // A modifier-required opcode at end of line has no modifier, which is
                        // reported below.
                        if (temp.Length > 0)
                        {
                            // For opcodes with the MODIFIER bit the first character after the
                            // opcode is the register: "ADD B #1" gives modifier "B" and operand
                            // "#1". Anything but A or B is reported here in either pass, since
                            // this check is not tied to a pass.
                            modifier = "" + temp[0];
                            modifier = modifier.ToUpper();
                            temp = temp.Substring(1);
                        }
                        temp = SkipSpaces(temp);
                        if (modifier != "A" && modifier != "B")
                        {
                            string str;
                            str = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                            str += MISSING_MODIFIER;
                            errorLine = line;
                            str += errorLine;
                            common.LogError(str);
                        }
                    }
                    else if ((attr & REGOK) > 0)
                    {
                        string tempmod;
                        char tempchar;
                        // REGOK opcodes such as ASL or CLR take A or B only when it stands alone,
                        // as a letter followed by a blank or as the whole rest of the line. "CLR
                        // B" becomes the inherent register form, while "CLR BUF" keeps BUF as a
                        // memory operand.
                        if (temp.Length > 1)
                        {
                            tempmod = temp.Substring(1, 1);
                            if (tempmod == "\t" || tempmod == " " || tempmod == "\n")
                            {
                                tempmod = temp.Substring(0, 1);
                                if (tempmod == "A" || tempmod == "B" || tempmod == "a" || tempmod == "b")
                                {
                                    tempchar = temp[0];
                                    temp = temp.Substring(1);
                                    modifier = "" + tempchar;
                                    modifier = modifier.ToUpper();
                                    temp = SkipSpaces(temp);
                                    // Inherent mode: the rest of the line becomes the
                                    // comment and EvaluateExpression skips the operand.
                                    addr_mode = INHERENT;
                                }
                            }
                        }
                        else if (temp.Length > 0)
                        {
                            tempmod = temp.Substring(0, 1);
                            if (tempmod == "A" || tempmod == "B" || tempmod == "a" || tempmod == "b")
                            {
                                tempchar = temp[0];
                                temp = temp.Substring(1);
                                modifier = "" + tempchar;
                                modifier = modifier.ToUpper();
                                temp = SkipSpaces(temp);
                                addr_mode = INHERENT;
                            }
                        }
                    }

                    // Just take the rest of line as the comment.
                    if (temp.Length > 0)
                    {
                        // Bit 0 of attr marks opcodes that take no operand: the inherent entries,
                        // TYPE2 and the TYPE9 PSH/PUL codes. For them, and for the A/B register
                        // forms above, whatever follows becomes the comment, so "PSH A save" has
                        // comment "save". Returning here leaves the operand empty.
                        if ((((attr & INHERENT) != 0) || temp[0] == '\n') || addr_mode == INHERENT)
                        {
                            comment = temp;
                            return 1;
                        }
                    }

                    if (temp.Length > 0)
                    {
                        if ((attr & PSOP) > 0)
                        {
                            // FCC, FCS and FCCS take a delimited string that may contain blanks:
                            // the first character is the delimiter, and copying ends at its next
                            // occurrence, a newline or NUL, or after OPRLEN passes of the loop.
                            // Example: "/HI THERE/ text" gives operand "/HI THERE/" and comment
                            // "text". A string with no closing delimiter is copied without one,
                            // which DoConstant allows for.
                            if (base_opc == 3 || base_opc == 4 || base_opc == 13)
                            {
                                c = temp[0];
                                for (i = 0; i < OPRLEN; i++)
                                {
                                    if (temp.Length > 0)
                                    {
                                        common.operand += temp[0];
                                        temp = temp.Substring(1);
                                        if (temp.Length > 0)
                                        {
                                            if (temp[0] == c || temp[0] == '\n' || temp[0] == '\0')
                                            {
                                                common.operand += c;
                                                if (temp[0] == c)
                                                    temp = temp.Substring(1);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other pseudo-op operands end at the first blank, so a TTL or NAM
                                // title keeps only its first word.
                                temp = MoveItem(temp, out common.operand);
                            }
                        }
                        else
                        {
                            temp = MoveItem(temp, out common.operand);
                        }
                        temp = SkipSpaces(temp);
                    }
                    /* get comments (if any) */
                    /* a semicolon intro's a comment") */
                    comment = temp;
                }
                else /* Error MSG - Illegal Opcode or Pseudo-Op */
                {
                    // For an unknown opcode the rest of the line is kept as the comment; callers
                    // skip assembly because opc_ptr is -1. It is reported in pass 2 only.
                    comment = temp;
                    // Reported in pass 2 only, so an unknown opcode is logged once.
                    if (common.pass == 2)
                    {
                        string str;
                        str = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                        str += ILLEGAL_OPCODE;
                        errorLine = line;
                        str += errorLine;
                        common.LogError(str);
                    }
                }

            }
            // An empty line also returns 1 with every field cleared, although the pass loops skip
            // blank lines before calling.
            return 1;
        }

        #endregion

        /* Add a symbol to the table, reporting a symbol defined twice with different values */
        private int AddSymbol(int value)
        {
            // Records label as value, with trailing colons stripped and upper-cased under uc_only.
            // DoLabel calls it in both passes, so in pass 2 each label is normally found again:
            // the same value returns 0 silently, while a different one, such as a pc shifted
            // because a line changed size between passes, is logged as multiply defined and
            // returns -1. DoEvents lets the form handle pending messages during long builds.
            Application.DoEvents();

            int sym_idx;
            string localsym;
            localsym = label.TrimEnd(new char[] { ':' });
            if (common.uc_only)
                localsym = localsym.ToUpper();
            for (sym_idx = 0; sym_idx < sym_count; sym_idx++)
                if ((symtbl[sym_idx].name).CompareTo(localsym) == 0)
                {
                    if (symtbl[sym_idx].addr != value)
                    {
                        string temp;

                        temp = string.Format("{0}: ",common.line_num[common.curr_file].ToString("D5"));
                        temp += MULTIPLY_DEFINED;
                        errorLine = line;
                        temp += errorLine;
                        common.LogError(temp);
                        return -1;
                    }
                    else
                        return 0;
                }
            // The table has NUMSYMS pre-filled slots written in place, so a symbol beyond that is
            // dropped with a fatal message and -1.
            if (sym_count >= NUMSYMS)
            {
                common.MessageLineOut("FATAL error - symbol table OVERFLOW");
                return -1;
            }
            symtbl[sym_count].name = localsym;
            // Storing line_seq lets GetSymbolValue mark a pass-2 use on an earlier line as a
            // forward reference, since both passes count lines the same way.
            symtbl[sym_count].line = line_seq;
            symtbl[sym_count++].addr = value;
            return 0;
	
        }

        /* clear the current line */
        private void ClearLine()
        {
            line = "";
        }

        /* get the next line of input */
        private string GetNextLine()
        {
            // Reads the next line of the file being read, common.fp[curr_file], into line and
            // returns it; null at end of file ends the inner read loop of each pass. A read error
            // is shown in a message box.
            try
            {
                line = common.fp[common.curr_file].ReadLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return line;
        }


        /* flush remaining S-Record output */
        private void FlushObjectFile()
        {
            // Writes the bytes gathered in obj_buff as one record, as an S1 text line in fp_out
            // and as a binary block in fp_bin, then empties the buffer. It does nothing outside
            // pass 2, without object output, or with an empty buffer, so ORG and END can call it
            // at any time. Example: bytes 86 01 at 0100 give count 5, checksum FF -
            // (05+01+00+86+01) = 72, and the line S1050100860172.
            int i;
            byte cks;
            byte[] addr = new byte[1]{2};
            byte[] auxAddr = {(byte)(obj_start / 256), (byte)(obj_start % 256) };
            byte[] length = {(byte)(obj_cnt)};
            if (common.obj && common.pass == 2 && obj_cnt != 0) // - s-records out
            {
                addr[0] = 2;
                auxAddr[0] = (byte)(obj_start / 256);
                auxAddr[1] = (byte)(obj_start % 256);
                length[0] = (byte)(obj_cnt);

                // Binary block layout: the byte 2, the start address high then low, the byte
                // count, then the data.
                common.fp_bin.Write(addr, 0, 1);
                common.fp_bin.Write(auxAddr, 0, 2);
                common.fp_bin.Write(length, 0, 1);
                common.fp_bin.Write(obj_buff, 0, obj_cnt);

                cks = (byte)(obj_cnt + 3);
                // The S1 count is the data bytes plus three: two address bytes and the checksum.
                obj_line = string.Format("S1{0:X2}{1:X4}", (obj_cnt + 3), obj_start);

                for (i = 0; i < obj_cnt; i++)
                    obj_line += string.Format("{0:X2}", obj_buff[i] & 0xff);

                cks += (byte)(obj_start / 256);
                cks += (byte)(obj_start & 255);
                for (i = 0; i < obj_cnt; i++)
                    cks += obj_buff[i];
                // The byte additions wrap modulo 256, and 255 minus the sum is its ones'
                // complement, the S-record checksum.
                cks = (byte)(255 - cks);
                obj_line += string.Format("{0:X2}", (cks & 0xff));
                byte[] buffer = new ASCIIEncoding().GetBytes(obj_line.ToUpper());
                common.fp_out.Write(buffer, 0, buffer.Length);
                // Each record ends with the single byte in cr_lf, a line feed.
                common.fp_out.Write(cr_lf, 0, 1);

                // tot_obj_cnt totals the data bytes written and is reported at the end of pass2.
                tot_obj_cnt += obj_cnt;
                obj_cnt = 0;
            }
        }

        /// <summary>
        /// Emits one byte at pc in pass 2 and advances pc; in pass 1 it does nothing, and the pass
        /// loop adds num_bytes instead. Apart from ORG and the reset at the start of pass2, this is
        /// where pc moves in pass 2, so a line's address must be listed before its bytes go out.
        /// The byte is buffered only with object output on, but pc moves either way.
        /// </summary>
        private void InsertInObjectFile(byte c)
        {
            int MAXOBJLEN = 32;

            if (line != "" && common.pass == 2)
            {
                if (common.obj)
                {
                    // The first byte of a record fixes its start address; pc rises by one per
                    // byte, and ORG flushes before moving pc, so a buffer holds consecutive
                    // addresses.
                    if (obj_cnt == 0)
                        obj_start = pc;
                    obj_buff[obj_cnt++] = c;
                    // Records hold at most 32 data bytes, the size of obj_buff.
                    if (obj_cnt == MAXOBJLEN)
                        FlushObjectFile();
                }
                pc++;
            }
        }

        /// <summary>
        /// Formats val with the format string str and copies its first size characters into
        /// out_line at offset, followed by a blank; it acts only with a listing in pass 2. The
        /// formatted text must be at least size characters long, which callers get from fixed-width
        /// formats such as X2, X4 and D5.
        /// </summary>
        private void AddToOutputLine(int offset, String str, int val, int size)
        {
            if (common.listing && common.pass == 2)
            {
                String temp = string.Format(str, val);
                for(int i = 0; i < size; i++)
                    out_line[i + offset] = temp[i];
                out_line[offset + size] = ' ';
            }
        }

        /// <summary>
        /// Emits the data of FCB/DB, FCC, FCS, FCCS, FDB/DW/ADR and RMB lines and adds their size
        /// to num_bytes, which pass1 uses to advance pc. Bytes go out through InsertInObjectFile,
        /// so in pass 2 pc advances as they are written, which is why the line's address is listed
        /// first.
        /// </summary>
        private void DoConstant()
        {
            int i;
            char c;
            if (common.listing && common.pass == 2)
                AddToOutputLine(OFF_ADDR, "{0:X4}", pc, 4);

            switch (base_opc)
            {
                // Each EvaluateExpression call evaluates one comma-separated item and leaves
                // oper_offset past its comma, so "1,2,$FF" emits 01 02 FF and num_bytes becomes 3.
                // Only the low byte of each value is kept.
                case (2):		/* DB/FCB */
                    oper_offset = 0;
                    i = 0;

                    while (oper_offset < common.operand.Length)
                    {
                        EvaluateExpression(oper_offset);
                        // Listing slots are three columns apart and stop below i = 16, so at most
                        // six bytes are shown however many are emitted.
                        if (i < 16 && common.listing && common.pass == 2)
                            AddToOutputLine(OFF_DATA + i, "{0:X2} ", oper_value & 0xff, 2);
                        i += 3;
                        InsertInObjectFile((byte)oper_value);
                        num_bytes++;
                    }
                    break;
                // The operand's first character is the delimiter; characters up to its next
                // occurrence or the end are emitted. FCS sets bit 7 on each character, and FCCS
                // sets it on the last one only, found at Length-2 when the operand ends with the
                // delimiter and at Length-1 otherwise. Example: FCCS "/AB/" emits 41 C2.
                case (3):			/* string */
                case (4):
                case (13):
                    oper_offset = 0;
                    i = 0;
                    c = common.operand[oper_offset++];
                    while (oper_offset < common.operand.Length && common.operand[oper_offset] != c)
                    {
                        int temp = common.operand[oper_offset];
                        if (base_opc == 4)
                            temp |= 0x80;
                        else if (base_opc == 13)
                            if (common.operand[common.operand.Length-1] == c)
                            {
                                if(oper_offset == common.operand.Length - 2)
                                    temp |= 0x80;
                            }
                            else
                            {
                                if (oper_offset == common.operand.Length - 1)
                                    temp |= 0x80;
                            }
                            
                        if (i < 16 && common.listing && common.pass == 2)
                            AddToOutputLine(OFF_DATA + i, "{0:X2} ", temp & 0xff, 2);
                        InsertInObjectFile((byte)temp);
                        oper_offset++;
                        num_bytes++;
                        i += 3;
                    }
                    break;
                // Each item becomes a big-endian word, so "$1234,5" emits 12 34 00 05 and adds 4
                // to num_bytes; only the first word is listed.
                case (5):		/* DW/FDB */
                    oper_offset = 0;
                    i = 0;
                    while (oper_offset < common.operand.Length)
                    {
                        EvaluateExpression(oper_offset);
                        if (i == 0 && common.listing && common.pass == 2)
                            AddToOutputLine(OFF_DATA, "{0:X4}", oper_value & 0xFFFF, 4);
                        i++;
                        InsertInObjectFile((byte)(oper_value >> 8));
                        InsertInObjectFile((byte)(oper_value));
                        num_bytes += 2;
                    }
                    break;
                // RMB reserves oper_value bytes. In pass 2 they are written as 0x3E fill through
                // InsertInObjectFile, which advances pc by the same count that pass 1 adds through
                // num_bytes. Example: RMB 4 at 0200 moves pc to 0204 in both passes.
                case (11):	/* RMB */
                    EvaluateExpression(0);
                    for (i = 0; i < oper_value; i++)
                    {
                        InsertInObjectFile((byte)(0x3e));
                    }
                    num_bytes = oper_value;
                    break;
                default:
                    num_bytes = 0;
                    break;
            }
        }

        /// <summary>
        /// Carries out a pseudo op chosen by base_opc, the table's opval for PSOP rows: 0 END, 1
        /// EQU, 2 to 5 and 13 data, 6 include, 7 title, 8 OPT, 9 ORG, 10 PAG, 11 RMB, 12 WIDTH.
        /// Only the data cases and RMB produce bytes; ORG and END also flush the pending object
        /// record.
        /// </summary>
        private void DoPseudoOp()
        {
            switch (base_opc)
            {
                case (0):	/* END */
                    EvaluateExpression(0);
                    // END's operand is the transfer address, written into the S9 record and the
                    // binary trailer.
                    xfer_addr = oper_value;
                    FlushObjectFile();	/* flush the buffer */
                    if (common.pass == 2)
                    {
                        if (common.obj)
                        {
                            // S903 starts the end record: a count of three covers the two address
                            // bytes and the checksum. Example: transfer address 0100 gives
                            // checksum ~(03+01+00) = FB and the text S9030100FB.
                            byte[] buffer = new ASCIIEncoding().GetBytes("S903");
                            common.fp_out.Write(buffer, 0, buffer.Length);
                        }
                        // The address is followed by the checksum of count and address bytes.
                        xfer_str = string.Format("{0:X4}{1:X2}", xfer_addr & 0xFFFF, (byte)~(3 + (xfer_addr >> 8) + xfer_addr));
                        if (common.obj)
                        {
                            byte[] buffer = new ASCIIEncoding().GetBytes(xfer_str);
                            common.fp_out.Write(buffer, 0, buffer.Length);
                            common.fp_out.Write(cr_lf, 0, 1);
                        }
                        if (common.bin)
                        {
                            // The binary image ends with the byte 0x16 followed by the transfer
                            // address high and low.
                            byte[] data = { 0x16, 0x00, 0x00 };
                            data[1] = (byte)(xfer_addr / 256);
                            data[2] = (byte)(xfer_addr % 256);
                            common.fp_bin.Write(data, 0, 1);
                            common.fp_bin.Write(data, 1, 2);
                        }
                    }
                    AddToOutputLine(OFF_DATA, "{0:X4}", xfer_addr, 4);
                    break;
                // For EQU, "*" stands for the current pc without evaluating. Pass 1 records the
                // label's value here; pass 2 only lists it, since the symbol already exists.
                case (1):	/* EQU */
                    if (common.operand == "*")
                        oper_value = pc;
                    else
                        EvaluateExpression(0);
                    if (common.pass == 1)
                        AddSymbol(oper_value);
                    else
                        AddToOutputLine(OFF_DATA, "{0:X4}", oper_value, 4);
                    break;
                case (2):	/* DB/FCB */
                case (3):	/* FCC */
                case (4):	/* FCS */
                case (5):	/* DW/FDB */
                case (13):	/* FCCS */
                    DoConstant();
                    break;
                case (6):	/* LIB */
                    // INCL and LIB share selector 6. When DoInclude has advanced curr_file to a
                    // newly opened entry of common.fp, GetNextLine reads that file until its end,
                    // after which the pass loop closes it and drops back to this one.
                    common.DoInclude();
                    // An include that did not open leaves the current file in place.
                    if (common.fp.Count <= common.curr_file)
                        common.curr_file--;
                    break;
                case (7):	/* TTL */
                    // NAM shares selector 7 with TTL, so both set the title.
                    common.title = common.operand;
                    break;
                // OPT is accepted and ignored.
                case (8):	/* OPT */
                    break;
                case (9):	/* ORG */
                    EvaluateExpression(0);
                    // The record in progress is flushed before pc moves, so each S1 record covers
                    // one contiguous address range.
                    FlushObjectFile();	/* flush the buffer */
                    AddToOutputLine(OFF_DATA, "{0:X4}", oper_value, 4);
                    pc = oper_value;
                    break;
                case (10):	/* PAG */
                    common.InsertHeader();
                    break;
                case (11):	/* RMB */
                    DoConstant();
                    break;
                case (12):	/* WIDTH */
                    EvaluateExpression(0);
                    common.page_width = oper_value;
                    // gap is recomputed from the new width the same way Compile sets it.
                    common.gap = common.page_width - common.hdr_str.Length - (OFF_OPC);
                    oper_value = pc;
                    break;
                default:
                    oper_value = pc;
                    break;
            }
        }

        /// <summary>
        /// Encodes ASL, CLR, DEC and the other REGOK opcodes, whose table value is the
        /// accumulator-A inherent opcode. Indexed adds 0x20, extended 0x30 and register B 0x10; a
        /// direct result is widened to extended, since this encoder gives these opcodes no direct
        /// form. Example: CLR $10 comes out as 7F 00 10, CLR 5,X as 6F 05 and CLR B as 5F.
        /// </summary>
        private void DoRegisterOK()
        {
            switch (addr_mode)
            {
                case (INDEXED):
                    num_bytes = 2;
                    base_opc += 0x20;
                    break;
                case (ASM_EXTENDED):
                    num_bytes = 3;
                    base_opc += 0x30;
                    break;
                case (INHERENT):	/* A or B */
                    if (modifier[0] == 'B')
                        base_opc += 0x10;
                    num_bytes = 1;
                    break;
                case (DIRECT):		/* forced extended mode */
                    num_bytes = 3;
                    base_opc += 0x30;
                    addr_mode = ASM_EXTENDED;
                    break;
                default:
                    break;
            }
        }

        /* STAA, STAB, STB, STS, STX				attr = TYPE5 */
        private void DirectIndexedExtended()
        {
            // TYPE5 stores (STAA, STAB, STB, STS, STX): the table value is the direct opcode,
            // indexed adds 0x10 and extended 0x20, so STAA $1234 becomes B7 12 34 and STAA 0,X
            // becomes A7 00.
            switch (addr_mode)
            {
                case (DIRECT):
                    num_bytes = 2;
                    break;
                case (INDEXED):
                    num_bytes = 2;
                    base_opc += 0x10;
                    break;
                case (ASM_EXTENDED):
                    num_bytes = 3;
                    base_opc += 0x20;
                    break;
            }
        }

        /* CPX, LDS, LDX					   attr = TYPE6 */
        private void DirectImmediateIndexedExtended()
        {
            // TYPE6 (CPX, LDS, LDX): the table value is the immediate opcode, which takes a 16-bit
            // operand and so three bytes; direct adds 0x10, indexed 0x20 and extended 0x30.
            // Example: LDX #$1000 gives CE 10 00 and LDX $2000 gives FE 20 00.
            switch (addr_mode)
            {
                case (IMMED):	/* CPX, LDS, LDX */
                    num_bytes = 3;
                    break;
                case (DIRECT):
                    num_bytes = 2;
                    base_opc += 0x10;
                    break;
                case (INDEXED):
                    num_bytes = 2;
                    base_opc += 0x20;
                    break;
                case (ASM_EXTENDED):
                    num_bytes = 3;
                    base_opc += 0x30;
                    break;
                default:
                    break;
            }
        }

        /* JMP, JSR							attr = TYPE7 */
        private void IndexedExtended()
        {
            // JMP and JSR: the table value is the indexed opcode and extended adds 0x10, so JMP
            // $1000 becomes 7E 10 00. Modes without a case leave num_bytes unchanged.
            switch (addr_mode)
            {
                case (INDEXED):
                    num_bytes = 2;
                    break;
                case (ASM_EXTENDED):	/* remember JMP force extended */
                    num_bytes = 3;
                    base_opc += 0x10;
                    break;
                default:
                    break;
            }
        }

        /* 									attr = TYPE8 and TYPEA */
        private void ModifierRequiredDirectImmediateIndexedExtended()
        {
            // Accumulator ops: TYPE8 rows take an A/B modifier, TYPEA rows name the register in
            // the mnemonic, and the table value is the immediate opcode. A "B" modifier adds 0x40;
            // TYPEA rows lack the MODIFIER bit and keep an empty modifier, so the Length check
            // stops modifier[0] from throwing. Direct then adds 0x10, indexed 0x20 and extended
            // 0x30. Example: ADD B $20 gives 8B + 40 + 10 = DB, then 20.
            if (modifier.Length > 0)
            {
                if (modifier[0] == 'B')
                    base_opc += 0x40;
            }

            switch (addr_mode)
            {
                case (IMMED):
                    num_bytes = 2;
                    break;
                case (DIRECT):
                    num_bytes = 2;
                    base_opc += 0x10;
                    break;
                case (INDEXED):
                    num_bytes = 2;
                    base_opc += 0x20;
                    break;
                case (ASM_EXTENDED):
                    num_bytes = 3;
                    base_opc += 0x30;
                    break;
                default:
                    break;
            }
        }

        /* PSH, PUL									attr = TYPE9 */
        private void ModifierRequiredInherent()
        {
            // PSH and PUL are one byte, with B one above the A opcode, so PSH B gives 37.
            num_bytes = 1;
            if (modifier[0] == 'B')
                base_opc += 1;
        }

        /* STA										attr = TYPE0 */
        private void ModifierRequiredDirectIndexedExtended()
        {
            // STA with a required A/B modifier: the table value is STAA's direct opcode, B adds
            // 0x40, indexed adds 0x10 and extended 0x20, so STA B $1234 gives F7 12 34.
            if (modifier[0] == 'B')
                base_opc += 0x40;

            switch (addr_mode)
            {
                case (INDEXED):
                    num_bytes = 2;
                    base_opc += 0x10;
                    break;
                case (ASM_EXTENDED):
                    num_bytes = 3;
                    base_opc += 0x20;
                    break;
                case (DIRECT):
                    num_bytes = 2;
                    break;
            }
        }

        /// <summary>
        /// Defines the line's label. Instructions and the END, data and RMB pseudo ops give it the
        /// current pc; EQU gives it oper_value and needs a label; the remaining pseudo ops
        /// (include, title, OPT, ORG, PAG, WIDTH) reject one in pass 2. It runs in both passes, so
        /// pass 2 rechecks each value against pass 1 through AddSymbol.
        /// </summary>
        private void DoLabel()
        {
            // attr is compared exactly with PSOP, the value each pseudo-op row in the table uses.
            if (attr == PSOP)
            {
                switch (base_opc)
                {
                    case (0):
                    case (2):
                    case (3):
                    case (4):
                    case (5):
                    case (11):
                    case (13):
                        if (label.Length > 0)
                        {
                            AddSymbol(pc);
                        }
                        break;
                    case (1):	/* EQU */
                        // Only pass 2 reports a missing EQU label; in pass 1 the line is simply
                        // not added.
                        if ((common.pass == 2) && (label.Length == 0 || label[0] == 0))
                        {
                            string temp;
                            temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                            temp += LABEL_REQUIRED;
                            errorLine = line;
                            temp += errorLine;
                            common.LogError(temp);
                        }
                        else if (label.Length > 0)
                        {
                            AddSymbol(oper_value);
                        }
                        break;

                    default:
                        if (label.Length > 0 && common.pass == 2)
                        {
                            string temp;
                            temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                            temp += LABEL_NOT_ALLOWED;
                            errorLine = line;
                            temp += errorLine;
                            common.LogError(temp);
                        }
                        break;
                }
            }
            else if (label.Length > 0)
            {
                AddSymbol(pc);
            }
        }

        /// <summary>
        /// Branch offsets are computed in pass 2 only; pass 1 just reserves two bytes, so branch
        /// targets need not be known then. The offset is the target minus the address after the
        /// two-byte instruction and must fit -128 to 127; its low byte is stored. Example: BRA
        /// $0105 at 0100 gives next_pc 0102 and offset 03, and a branch to itself gives FE.
        /// </summary>
        private void DoRelative()
        {
            int oper;
            if (common.pass == 2)
            {
                EvaluateExpression(0);
                oper = oper_value;
                int next_pc = pc + 2;
                int difference = oper - next_pc;
                // An out-of-range branch is reported and still gets the low byte of the
                // difference.
                if (oper >= next_pc && difference > 127
                    || oper < next_pc && difference < -128)
                {
                    string temp;
                    temp = string.Format("{0:D5}: ", common.line_num[common.curr_file]);
                    temp += OUT_OF_RANGE;
                    errorLine = line;
                    temp += errorLine;
                    common.LogError(temp);
                }
                oper_value = difference & 0xFF;
            }
            num_bytes = 2;
        }

        /// <summary>
        /// Chooses direct mode for an extended operand whose value fits in the low 256 bytes,
        /// unless forced or a BRA/BSR. A forward reference becomes direct only when the operand text
        /// is a literal number, in pass 2 as in pass 1, so both passes give it the same size.
        /// </summary>
        private void CheckDirectMode()
        {
            // The short form is chosen when bits 8 to 15 of the value are clear, i.e. 0 to 255,
            // widening EvaluateExpression's 0 to 127 rule; a negative value stays extended because
            // its high bits are set. Example: "LDAA $C0" stays extended after evaluation and
            // becomes direct here, while "LDAA LATER" for a later label stays three bytes in both
            // passes.
            int value = 0;
            // A forced mode is kept as it is.
            if (forced) return;
            if (opcode.ToLower() == "bra" || opcode.ToLower() == "bsr") return;

            if (common.pass == 1 || forward)
            {
                // Was the oper_value defined or not?
                if (undefined || forward)
                {
                    // if the operand is a address that had a $ prefix
                    // like a local variable where the operand doesn't start with
                    // and '$' and the string can be converted to an int
                    // add the DIRECT address mode. Lets have the instruction be wide.
                    if (common.operand.StartsWith("$"))
                    {
                        if ((oper_value & 0xff00) == 0 && addr_mode == ASM_EXTENDED)
                        {
                            addr_mode = DIRECT;
                            return;
                        }
                    }
                    else 
                    { 
                        // int.TryParse accepts only a plain decimal number, so "64" counts as a
                        // literal but "LATER+1" does not.
                        if (int.TryParse(common.operand, out value) && (oper_value & 0xff00) == 0 && addr_mode == ASM_EXTENDED)
                        {
                            addr_mode = DIRECT;
                            return;
                        }
                    }
                }
                else if ((oper_value & 0xff00) == 0 && addr_mode == ASM_EXTENDED)
                {
                    addr_mode = DIRECT;
                    return;
                }
            }
            else if((oper_value & 0xff00) == 0 && addr_mode == ASM_EXTENDED)
            {
                addr_mode = DIRECT;
            }
        }

        /* Switch to through opcodes by attribute */
        private void AssembleLine()
        {
            // Labels the line, then sizes or encodes it by attr, leaving num_bytes, base_opc and
            // oper_value for the pass loop and DumpLine. DoEvents lets the form process pending
            // messages once per line during long builds.
            Application.DoEvents();

            /* see if we have to assign a label EQU is a special case */ 
            if ((base_opc != 1) || (attr != PSOP) || ((base_opc == 1) && (attr == PSOP) && (oper_value == pc)))
            {
                // For EQU, DoLabel runs only when oper_value, as it stands before this line is
                // evaluated, equals pc; the operand is then evaluated first so the label gets its
                // value. Otherwise EQU labels are added by DoPseudoOp in pass 1.
                if ((base_opc == 1) && (attr == PSOP))
                    EvaluateExpression(0);
                DoLabel();
            }

            // The cases compare whole attr codes. TYPE2 and INHERENT share the value 1, so every
            // inherent row such as NOP or CLRA takes the first case and is one byte.
            switch (attr)
            {
                // no operands
                case (TYPE2):  /* ABA */
                    EvaluateExpression(0);
                    num_bytes = 1;
                    break;
                // relative branches
                case (ASM_RELATIVE):	/* BRA */
                    // Relative branches are two bytes in both passes.
                    DoRelative();
                    break;
                case (REGOK):	/* ASL, CLR, COM, DEC, INC, LSR, NEG, ROL, ROR, TST */
                    EvaluateExpression(0);
                    // REGOK opcodes do not call CheckDirectMode; DoRegisterOK turns a direct
                    // result into extended.
                    DoRegisterOK();
                    break;
                case (TYPE5):  /* STAA, STAB, STB, STS, STX */
                    EvaluateExpression(0);
                    CheckDirectMode();
                    DirectIndexedExtended();
                    break;
                case (TYPE6):	/* CPX, LDS, LDX              */
                    EvaluateExpression(0);
                    CheckDirectMode();
                    DirectImmediateIndexedExtended();
                    break;
                case (TYPE7):	/* JMP, JSR                   */
                    EvaluateExpression(0);
                    // JMP and JSR do not call CheckDirectMode, and EvaluateExpression already
                    // keeps them extended.
                    IndexedExtended();
                    break;
                case (TYPE8):	/* ADC, ADD, AND, BIT, CMP    */
                case (TYPEA):	/* and their A/B forms        */
                    EvaluateExpression(0);
                    CheckDirectMode();
                    ModifierRequiredDirectImmediateIndexedExtended();
                    break;
                case (TYPE9):	/* PSH, PUL                   */
                    EvaluateExpression(0);
                    ModifierRequiredInherent();
                    break;
                case (TYPE0):	/* STA */
                    EvaluateExpression(0);
                    CheckDirectMode();
                    ModifierRequiredDirectIndexedExtended();
                    break;
                // Pseudo ops
                case (PSOP):
                    // Pseudo ops do their own output in DoPseudoOp; DumpLine emits no bytes for
                    // them.
                    DoPseudoOp();
                    break;
                default:
                    break;
            }
        }

        /* put a processed line to the basic output medium */
        private void DumpLine()
        {
            // Emits an instruction's bytes through InsertInObjectFile and, with a listing in pass
            // 2, lays the whole line out in out_line and writes it. The address is listed before
            // the opcode byte is inserted, because inserting advances pc. Pseudo-op lines emit
            // nothing here and get only the line number before the shared text columns.
            int i;
            if ((attr & PSOP) == 0)
            {
                AddToOutputLine(0, "{0:D5}", common.line_num[common.curr_file], 5);
                AddToOutputLine(OFF_ADDR, "{0:X4}", pc, 4);
                AddToOutputLine(OFF_OPC, "{0:X2}", base_opc & 0xff, 2);
                InsertInObjectFile(base_opc);

                // num_bytes 2 adds the low byte of oper_value and 3 adds it as a big-endian word;
                // 1 adds nothing after the opcode.
                switch (num_bytes)
                {
                    case (2):
                        AddToOutputLine(OFF_DATA, "{0:X2}", oper_value & (0xff), 2);
                        InsertInObjectFile((byte)(oper_value));
                        break;

                    case (3):
                        AddToOutputLine(OFF_DATA, "{0:X4}", oper_value & 0xFFFF, 4);
                        InsertInObjectFile((byte)(oper_value >> 8));
                        InsertInObjectFile((byte)(oper_value));
                        break;
                }
            }
            // Set the line number for INCLUDE and LIB files
            // so they list correctly.
            else if (base_opc == 6 && common.curr_file > 0)
                AddToOutputLine(0, "{0:D5}", common.line_num[common.curr_file - 1], 5);
            else
                AddToOutputLine(0, "{0:D5}", common.line_num[common.curr_file], 5);
            // Columns: label at 34, opcode at 50, modifier at 54, operand at 58 and comment at 75;
            // each field overwrites the blanks pass2 put into out_line.
            if (common.listing && common.pass == 2)
            {
                for (i = 0; i < label.Length; i++)
                {
                    out_line[OFF_LABEL + i] = label[i];
                }
                for (i = 0; i < opcode.Length; i++)
                {
                    out_line[OFF_OPCODE + i] = opcode[i];
                }
                if (modifier.Length > 0)
                    out_line[OFF_MODIFIER] = modifier[0];

                if ((attr & PSOP) > 0)
                {
                    if (base_opc == 3 || base_opc == 4 || base_opc == 13)
                        for (i = 0; i < common.operand.Length && i < OPRLEN && (common.operand[i] != '\0'); i++)
                        {
                            // Operand characters are masked to 7 bits, stripping any high bit, and
                            // at most OPRLEN are listed.
                            out_line[OFF_OPERAND + i] = (char)((common.operand[i]) & 0x7F);
                        }
                    else
                    {
                        for (i = 0; i < common.operand.Length && i < OPRLEN && (common.operand[i] != '\0'); i++)
                        {
                            out_line[OFF_OPERAND + i] = (char)((common.operand[i]) & 0x7F);
                        }
                    }
                }
                else
                {
                    for (i = 0; i < common.operand.Length && i < OPRLEN && (common.operand[i] != '\0'); i++)
                    {
                        out_line[OFF_OPERAND + i] = (char)((common.operand[i]) & 0x7F);
                    }
                }
                // An operand of 17 or more characters would reach the comment column, since 58 +
                // 17 = 75, so the comment is moved right by the operand length plus one.
                if (common.operand.Length < 17)
                {
                    for (i = 0; i < comment.Length; i++)
                    {
                        out_line[OFF_COMMENT + i] = comment[i];
                    }
                }
                else
                {
                    for (i = 0; i < comment.Length; i++)
                    {
                        out_line[OFF_COMMENT + common.operand.Length + 1 + i] = comment[i];
                    }
                }
                string text = new String(out_line);
                // TrimEnd with an empty array trims trailing whitespace, dropping the unused
                // blanks of the 256-character buffer.
                char[] toWrite = text.TrimEnd(new char[] { }).ToCharArray();
                common.fp_lst.Write(toWrite);
                common.fp_lst.Write("\n");
                // InsertHeader is called when the count before this line exceeds 60.
                if (common.line_cnt++ > 60)
                    common.InsertHeader();
            }
        }

        /* expand a tab in the listing */
        private int ExpandTab(int pos)
        {
            // Writes spaces to the listing while pos is not a multiple of 8, five of them from
            // column 3, and returns the advanced column counter for the caller's line-length
            // limit.
            while ((pos++ % 8) != 0)
            {
                common.fp_lst.Write(" ");
            }
            return pos;
        }

        /* pass1 of the assembly - set local labels */
        private void pass1(int nFileCount, string szMakefileName, List<string> excludeFromBuild)
        {
            // Sizes every line and records labels so pass 2 can resolve forward references. pc and
            // line_seq start at 0 once and carry across all project files, so a later file
            // continues at the address where the earlier one ended unless it uses ORG.
            int i;
            i = 1;

            pc = 0;
            line_seq = 0;
            forward = false;
            common.pass = 1;

            // frmMain.stopBuild is polled before each file and each line so a stop request ends
            // the pass early.
            while ((i <= nFileCount)  && (frmMain.stopBuild == false)) // we will iterate all files in project file
            {
                common.curr_file = 0;
                // Only a non-zero result from OpenInputFile leads to reading; the file is then
                // read as entry 0 of common.fp.
                if (common.OpenInputFile(szMakefileName, i++, excludeFromBuild) != 0)
                {
                    // Runs until no file is left: when the current file ends it is closed and
                    // removed, and curr_file drops to the file that included it, whose reading
                    // resumes after the include line.
                    while (common.curr_file >= 0)
                    {
                        while (((GetNextLine() != null))  && (frmMain.stopBuild == false)) // read the next line of current file until it is empty.
                        {
                            // num_bytes and addr_mode are reset per line; ParseLine may set
                            // addr_mode to INHERENT before AssembleLine runs.
                            num_bytes = 0;
                            addr_mode = 0;
                            common.line_num[common.curr_file]++;
                            // line_seq counts each line, blank and comment ones included, as pass
                            // 2 does, so the line stored with each symbol can be compared across
                            // passes.
                            line_seq++;
                            if (line.Trim().Length <= 0)
                                continue;
                            if (ParseLine() == COMMENT)
                                continue;
                            // Unknown opcodes take no space in pass 1; pass 2 reports them.
                            if (opc_ptr == -1)
                                continue;	/* error */
                            AssembleLine();
                            // In pass 1 this is how pc advances; InsertInObjectFile does it byte
                            // by byte in pass 2.
                            pc += num_bytes;
                        }
                        common.fp[common.curr_file].Close();
                        common.fp.RemoveAt(common.curr_file);
                        common.curr_file--;	/* continue reading the including file */
                    }
                }
            }
        }

        /* pass2 of the assembly - output object code */
        private void pass2(int nFileCount, string szMakefileName, List<string> excludeFromBuild)
        {
            // Rereads the same files in the same order, assembling each line again now that all
            // symbols are known, emitting bytes and listing lines, then writes the summary and
            // optional symbol table and closes the outputs.
            int file_idx = 1;
            int i;
            int linelen = 0;
            string temp = "";
            string str = "";

            // pc, line_seq and the object buffer restart so addresses and line sequence numbers
            // retrace pass 1.
            pc = 0;
            line_seq = 0;
            obj_cnt = 0;
            common.tot_errors = 0;

            // Sorting must come before the first GetSymbolValue call, whose binary search depends
            // on it; with sym_count 0 the sort is skipped and lookups return 0.
            if (sym_count > 0)
                SortSymbolTable(0, sym_count - 1);

            common.pass = 2;

            while ((file_idx <= nFileCount)  && (frmMain.stopBuild == false)) // we will iterate all files in project file
            {
                common.curr_file = 0;
                if (common.OpenInputFile(szMakefileName, file_idx++, excludeFromBuild) != 0)
                {
                    while (common.curr_file >= 0)
                    {
                        while ((GetNextLine() != null) && (frmMain.stopBuild == false)) // read the next line of current file until it is empty.
                        {
                            // Initialized values
                            num_bytes = 0;
                            // common.errors is zeroed per line so the loop below prints only this
                            // line's entries of error_list.
                            common.errors = 0;

                            common.line_num[common.curr_file]++;	/* increment current line number */
                            line_seq++;

                            // out_line is blanked before each line because AddToOutputLine and
                            // DumpLine only overwrite the columns they fill.
                            if (common.listing)
                                for (i = 0; i < 256; i++)
                                    out_line[i] = ' ';

                            addr_mode = 0;		/* set initial addr mode */

                            // A line with an unknown opcode is neither assembled nor copied to the
                            // listing; only its error entry below is printed. Blank and comment
                            // lines are listed as they are.
                            if ((line.Trim().Length > 0) && (ParseLine() != COMMENT))
                            {
                                if (opc_ptr != -1)
                                {
                                    AssembleLine();
                                    DumpLine();
                                }
                            }
                            else if (common.listing)
                            {
                                // Source-only lines get the line number, blank code columns and
                                // their text with tabs expanded.
                                common.fp_lst.Write("{0:D5}               ", common.line_num[common.curr_file]);
                                i = 0;
                                linelen = 0;
                                // The text stops once linelen reaches page_width - 34.
                                while (i < line.Length && (line[i] != '\n') && (line[i] != '\0') && (linelen < common.page_width - 34))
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

                                if (common.line_cnt++ > 60)
                                    common.InsertHeader();
                            }

                            // Each error from this line follows it in the listing, prefixed with
                            // the line number.
                            for (i = 0; i < common.errors; i++)
                            {
                                if (common.listing)
                                {
                                    common.fp_lst.Write("{0:D5}  {1}\n", common.line_num[common.curr_file], common.error_list[i]);
                                    if (common.line_cnt++ > 60)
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

            // A stopped build skips the summary and symbol table but still closes the output files
            // below.
            if (frmMain.stopBuild == false)
            {
                // Writes any bytes still buffered as a final S1 record.
                FlushObjectFile();	/* flush out the s - recordS */
                if (common.tot_errors != 0)
                    temp = string.Format("{0} errors", common.tot_errors);
                else
                    temp = "No errors";

                if (common.listing && common.fp_lst != null)
                    common.fp_lst.Write("\n{0}\n", temp);
                common.MessageLineOut(temp);
                if (common.syms)
                {
                    if (common.listing && common.fp_lst != null)
                    {
                        common.InsertHeader();
                        common.fp_lst.Write("\nSymbol table\n\n");
                    }

                    // The column width is the length of the longest symbol name.
                    linelen = 0;
                    for (i = 0; i < sym_count; i++)
                    {
                        if (symtbl[i].name.Length > linelen)
                            linelen = symtbl[i].name.Length;
                    }

                    i = 0;
                    // A row of 80 columns holds 80 / (linelen + 6) entries, e.g. five when the
                    // longest name has 10 characters.
                    int j = 80 / (linelen + 6);
                    for (i = 0; i < sym_count; i++)
                    {
                        if ((i % j) == 0 && common.listing)
                        {
                            common.fp_lst.Write("\n");
                            if (common.line_cnt++ > 60)
                                common.InsertHeader();
                        }
                        // Names are padded to linelen, so the address starts at linelen + 1; the
                        // SX line below relies on that offset.
                        str = string.Format("{0} {1:X4}", symtbl[i].name.PadRight(linelen), symtbl[i].addr);
                        if (common.listing)
                        {
                            if (i % j != 0)
                                common.fp_lst.Write(" ");
                            common.fp_lst.Write(str);
                        }
                        // added for output object file support
                        if (common.obj)
                        {
                            ASCIIEncoding encoding = new ASCIIEncoding();
                            // Each symbol also becomes an object-file line of "SX  ", its address,
                            // a blank and its padded name, e.g. "SX  0100 LOOP " for LOOP at 0100
                            // when the longest name has five characters.
                            byte[] buff = encoding.GetBytes("SX  ");
                            common.fp_out.Write(buff, 0, buff.Length);
                            buff = encoding.GetBytes(str.Substring(linelen + 1, 4));
                            common.fp_out.Write(buff, 0, buff.Length);
                            buff = encoding.GetBytes(" ");
                            common.fp_out.Write(buff, 0, 1);
                            buff = encoding.GetBytes(str.Substring(0, linelen));
                            common.fp_out.Write(buff, 0, buff.Length);
                            common.fp_out.Write(cr_lf, 0, 1);
                        }
                    }
                    if (common.listing && common.fp_lst != null)
                    {
                        common.fp_lst.Write("\n");
                        if (common.line_cnt++ > 60)
                            common.InsertHeader();
                    }
                }
            }
            // Closing happens whether or not the build was stopped.
            if(common.bin)
                common.fp_bin.Close();
            if (common.obj && common.fp_out != null)
            {
                // temp holds the byte total with object output and is empty otherwise; it goes to
                // the listing and, unless stopped, to the message line.
                temp = string.Format("Total bytes output = {0}", tot_obj_cnt);
                common.fp_out.Close();
            }
            else
                temp = "";
            if (common.listing && common.fp_lst != null)
            {
                common.fp_lst.Write("\n {0}\n", temp);
                common.fp_lst.Close();
            }
            if(frmMain.stopBuild == false)
                common.MessageLineOut(temp);
        }

        /// <summary>
        /// One symbol: name as stored by AddSymbol, addr its value, and line the line_seq where it
        /// was defined, used to detect forward references.
        /// </summary>
        private class SymbolTableEntry
        {
            public string name;
            public int addr;
            public int line;
        }

        /// <summary>
        /// Scratch entry used by Swap to hold one entry's fields during an exchange.
        /// </summary>
        SymbolTableEntry temp = new SymbolTableEntry();

        # region Assembler Constants
        /// <summary>
        /// Error texts carry trailing spaces to a common width so the source line appended after
        /// them starts in the same column.
        /// </summary>
        private const string UNDEFINED_SYMBOL = "Undefined symbol:        ";
        private const string ILLEGAL_OPERATOR = "Illegal Operator:        ";
        private const string MISSING_MODIFIER = "Missing Modifier:        ";
        private const string ILLEGAL_OPCODE = "Illegal Opcode:          ";
        private const string MULTIPLY_DEFINED = "Multiply defined symbol: ";
        private const string LABEL_REQUIRED = "Label required:          ";
        private const string LABEL_NOT_ALLOWED = "Label not allowed:       ";
        private const string OUT_OF_RANGE = "Out of range:            ";


        /// <summary>
        /// One opcode table row: opc is the upper-case mnemonic FindOpCode searches, opval the base
        /// opcode byte or, for PSOP rows, the DoPseudoOp selector, and opattr the attribute code.
        /// </summary>
        private class opctableEntry
        {
            public string opc;
            public byte opval;
            public int opattr;
        };

        private const int TRUE = 1;
        private const int FALSE = 0;
        private const int SYMLEN = 20;
        private const int OPCLEN = 6;
        private const int MODLEN = 1;
        /// <summary>
        /// Caps how many characters a delimited string operand keeps in ParseLine and how many
        /// operand characters the listing shows.
        /// </summary>
        private const int OPRLEN = 40;
        private const int CMNTLEN = 40;
        private const int LINELEN = 132;           /* max length of output line  */
        /// <summary>
        /// Must equal the number of rows in the constructor's table; C# rejects an array
        /// initializer whose element count differs from the given size, and FindOpCode searches up
        /// to NUMOPC - 1.
        /// </summary>
        private const int NUMOPC = 148;             /* number of opcodes          */
        /// <summary>
        /// Capacity of symtbl; Compile pre-fills this many entries and AddSymbol refuses symbols
        /// beyond it.
        /// </summary>
        private const int NUMSYMS = 3000;
        private const int NUMERRORS = 20;             /* number of errors allowed per line */
        /// <summary>
        /// ParseLine's return value for comment lines; any other line returns 1.
        /// </summary>
        private const int COMMENT = -1;            /* return to indicate a comment line */
        private const int START = 0;			      /* starting pass              */
        /// <summary>
        /// Attribute bits tested with &amp; in ParseLine and EvaluateExpression: PSOP marks pseudo
        /// ops, MODIFIER a required A/B register (its bit is set in the TYPE8, TYPE9 and TYPE0
        /// codes) and REGOK an optional A/B register.
        /// </summary>
        private const int PSOP = 0x8000;            /* attribute - pseudo op      */
        private const int OPENFILE = 0x4000;	       /* opcode :- opens a file symbol */
        private const int MODIFIER = 0x80;            /* attribute - modifier A/B only */
        /// <summary>
        /// DIRECT also serves as an addressing-mode value alongside INHERENT 1, ASM_EXTENDED 2,
        /// INDEXED 3 and IMMED 12; the mode values must stay distinct.
        /// </summary>
        private const int DIRECT = 0x40;           /* attribute - don't convert to direct */
        private const int ASM_RELATIVE = 0x20;            /* attribute - relative address mode */
        private const int REGOK = 0x10;            /* attribute - modifier A/B and normal def */
        private const int INDEXED = 3;
        private const int IMM16 = 8;
        private const int IMM8 = 4;
        private const int ASM_EXTENDED = 2;
        private const int INHERENT = 1;
        private const int IMMED = 12;           /* immediate mode by itself */

        /// <summary>
        /// TYPE codes are compared whole with attr in AssembleLine, but ParseLine tests single bits
        /// of them, so a new code's bits also decide whether it needs a modifier (0x80), accepts A
        /// or B (0x10) or treats its operand text as comment (bit 0).
        /// </summary>
        private const int TYPE1 = 0x8000;
        private const int TYPE2 = 1;
        private const int TYPE3 = 0x20;
        private const int TYPE4 = 0x10;
        private const int TYPE5 = 66;
        private const int TYPE6 = 74;
        private const int TYPE7 = 2;
        private const int TYPE8 = 198;
        private const int TYPE9 = 129;
        private const int TYPE0 = 194;
        private const int TYPEA = 70;
        private const int TYPEB = 18;

        int num_bytes;		/* number of bytes for the line being processed */
        /// <summary>
        /// Bytes waiting in obj_buff for the next S1 record.
        /// </summary>
        int obj_cnt;			/* number of bytes in assembled line */
        int tot_obj_cnt;		/* total object count for S1 records */
        int obj_start;		/* object file start address for S1 records */
        int xfer_addr;		/* starting address of program */
        int opc_ptr;			/* pointer to the current opcode in optab */
        /// <summary>
        /// Address of the next byte: pass 1 adds num_bytes per line, pass 2 advances it in
        /// InsertInObjectFile, and ORG sets it directly.
        /// </summary>
        int pc;			/* assembly program counter */
        /// <summary>
        /// Mode of the current line: reset to 0 per line, set by ParseLine for A/B register forms
        /// and by EvaluateExpression's prefix and comma handling, then adjusted by CheckDirectMode
        /// and the encoders.
        /// </summary>
        int addr_mode;		/* addressing mode for current line */
        /// <summary>
        /// Attribute code of the current opcode, copied from the table by ParseLine.
        /// </summary>
        int attr;	/* attribute of the opcode */

        /// <summary>
        /// Number of entries in use at the front of symtbl; the rest are blank pre-filled slots.
        /// </summary>
        int sym_count;		/* count of symbols */
        string xfer_str;		/* string for xfer address from END */

        /*	outline buffer and indexes for the virtual fields	*/
        private const int OFF_ADDR = 6;
        /// <summary>
        /// Column offsets in out_line for the address, opcode byte, data bytes, label, mnemonic,
        /// modifier, operand and comment; the line number sits at column 0.
        /// </summary>
        private const int OFF_OPC = 11;
        private const int OFF_DATA = 14;
        private const int OFF_LABEL = 34;
        private const int OFF_OPCODE = 50;
        private const int OFF_MODIFIER = 54;
        private const int OFF_OPERAND = 58;
        private const int OFF_COMMENT = 75;
        /// <summary>
        /// One listing line, blanked at the start of each pass-2 line and trimmed when written.
        /// </summary>
        char[] out_line = new char[256];
        string namex;
        string namey;

        byte[] obj_buff = new byte[32];		/* max 32 bytes for S1 records */
        string obj_line;
        /// <summary>
        /// Text of the current source line; InsertInObjectFile emits nothing while it is empty.
        /// </summary>
        string line;
        /// <summary>
        /// Copy of the source line appended to the current error message.
        /// </summary>
        string errorLine;

        /* the symbol and operand temp buffers */
        string label;
        string opcode;
        string modifier;
        string comment;
        /// <summary>
        /// Symbol table, in definition order during pass 1 and sorted by name from the start of
        /// pass 2.
        /// </summary>
        List<SymbolTableEntry> symtbl = new List<SymbolTableEntry>();
        /// <summary>
        /// Opcode table set by the constructor; FindOpCode's binary search requires its
        /// alphabetical order.
        /// </summary>
        opctableEntry[] opctbl;
        /// <summary>
        /// A single line-feed byte that ends each object-file line.
        /// </summary>
        byte[] cr_lf = new byte[]{0x0A};
        /* operand evaluator globals */
        int oper_value;
        /// <summary>
        /// Number base of the current term: 16, 10, 2, or 0 for a character constant.
        /// </summary>
        int oper_base;
        /// <summary>
        /// Read position in common.operand, shared by the evaluator, ConvertOperand and both symbol
        /// lookups.
        /// </summary>
        int oper_offset;
        /// <summary>
        /// Set by a '&gt;' or '!' prefix; stops both direct-mode shortcuts from shortening the
        /// operand.
        /// </summary>
        bool forced;
        /// <summary>
        /// True after a symbol lookup that found nothing.
        /// </summary>
        bool undefined;
        bool forward;           /* pass 2: the symbol was not yet defined at this line in pass 1 */
        int line_seq;           /* lines read in this pass, over all files */
        /// <summary>
        /// Opcode byte being built; the encoders add mode and register offsets to the table value,
        /// and for pseudo ops it is the DoPseudoOp selector.
        /// </summary>
        byte base_opc;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the shared common object and installs the opcode table.
        /// </summary>
        public Asm6800()
        {
            common = new AssemblerCommon();
            // The table must stay sorted by mnemonic for FindOpCode's binary search, and its
            // length must equal NUMOPC. For pseudo ops (attribute PSOP) opval selects the case
            // in DoPseudoOp rather than an opcode byte.
            opctableEntry[] optbl = new opctableEntry[NUMOPC]{
										new opctableEntry { opc = "ABA", opval = 0x1B, opattr = TYPE2 },
										new opctableEntry { opc = "ADC", opval = 0x89, opattr = TYPE8 },
										new opctableEntry { opc = "ADCA", opval = 0x89, opattr = TYPEA },
										new opctableEntry { opc = "ADCB", opval = 0xC9, opattr = TYPEA },
										new opctableEntry { opc = "ADD", opval = 0x8B, opattr = TYPE8 },
										new opctableEntry { opc = "ADDA", opval = 0x8B, opattr = TYPEA },
										new opctableEntry { opc = "ADDB", opval = 0xCB, opattr = TYPEA },
										new opctableEntry { opc = "ADR", opval = 0x05, opattr = PSOP },
										new opctableEntry { opc = "AND", opval = 0x84, opattr = TYPE8 },
										new opctableEntry { opc = "ANDA", opval = 0x84, opattr = TYPEA },
										new opctableEntry { opc = "ANDB", opval = 0xC4, opattr = TYPEA },
										new opctableEntry { opc = "ASL", opval = 0x48, opattr = REGOK },
										new opctableEntry { opc = "ASLA", opval = 0x48, opattr = INHERENT },
										new opctableEntry { opc = "ASLB", opval = 0x58, opattr = INHERENT },
										new opctableEntry { opc = "ASR", opval = 0x47, opattr = REGOK },
										new opctableEntry { opc = "ASRA", opval = 0x47, opattr = INHERENT },
										new opctableEntry { opc = "ASRB", opval = 0x57, opattr = INHERENT },
										new opctableEntry { opc = "BCC", opval = 0x24, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BCS", opval = 0x25, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BEQ", opval = 0x27, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BGE", opval = 0x2C, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BGT", opval = 0x2E, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BHI", opval = 0x22, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BHS", opval = 0x24, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BIT", opval = 0x85, opattr = TYPE8 },
										new opctableEntry { opc = "BITA", opval = 0x85, opattr = TYPEA },
										new opctableEntry { opc = "BITB", opval = 0xC5, opattr = TYPEA },
										new opctableEntry { opc = "BLE", opval = 0x2F, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BLO", opval = 0x25, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BLS", opval = 0x23, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BLT", opval = 0x2D, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BMI", opval = 0x2B, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BNE", opval = 0x26, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BPL", opval = 0x2A, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BRA", opval = 0x20, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BSR", opval = 0x8D, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BVC", opval = 0x28, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "BVS", opval = 0x29, opattr = ASM_RELATIVE },
										new opctableEntry { opc = "CBA", opval = 0x11, opattr = INHERENT },
										new opctableEntry { opc = "CLC", opval = 0x0C, opattr = INHERENT },
										new opctableEntry { opc = "CLI", opval = 0x0E, opattr = INHERENT },
										new opctableEntry { opc = "CLR", opval = 0x4F, opattr = REGOK },
										new opctableEntry { opc = "CLRA", opval = 0x4F, opattr = INHERENT },
										new opctableEntry { opc = "CLRB", opval = 0x5F, opattr = INHERENT },
										new opctableEntry { opc = "CLV", opval = 0x0A, opattr = INHERENT },
										new opctableEntry { opc = "CMP", opval = 0x81, opattr = TYPE8 },
										new opctableEntry { opc = "CMPA", opval = 0x81, opattr = TYPEA },
										new opctableEntry { opc = "CMPB", opval = 0xC1, opattr = TYPEA },
										new opctableEntry { opc = "COM", opval = 0x43, opattr = REGOK },
										new opctableEntry { opc = "COMA", opval = 0x43, opattr = INHERENT },
										new opctableEntry { opc = "COMB", opval = 0x53, opattr = INHERENT },
										new opctableEntry { opc = "CPX", opval = 0x8C, opattr = TYPE6 },
										new opctableEntry { opc = "DAA", opval = 0x19, opattr = INHERENT },
										new opctableEntry { opc = "DB", opval = 2, opattr = PSOP },           // NOT Really a 6800 instruction
										new opctableEntry { opc = "DEC", opval = 0x4A, opattr = REGOK },
										new opctableEntry { opc = "DECA", opval = 0x4A, opattr = INHERENT },
										new opctableEntry { opc = "DECB", opval = 0x5A, opattr = INHERENT },
										new opctableEntry { opc = "DES", opval = 0x34, opattr = INHERENT },
										new opctableEntry { opc = "DEX", opval = 0x09, opattr = INHERENT },
										new opctableEntry { opc = "DW", opval = 5, opattr = PSOP },
										new opctableEntry { opc = "END", opval = 0, opattr = PSOP },
										new opctableEntry { opc = "EOR", opval = 0x88, opattr = TYPE8 },
										new opctableEntry { opc = "EORA", opval = 0x88, opattr = TYPEA },
										new opctableEntry { opc = "EORB", opval = 0xC8, opattr = TYPEA },
										new opctableEntry { opc = "EQU", opval = 1, opattr = PSOP },
										new opctableEntry { opc = "FCB", opval = 2, opattr = PSOP },
										new opctableEntry { opc = "FCC", opval = 3, opattr = PSOP },
										new opctableEntry { opc = "FCCS", opval = 13, opattr = PSOP },
										new opctableEntry { opc = "FCS", opval = 4, opattr = PSOP },
										new opctableEntry { opc = "FDB", opval = 0x005, opattr = PSOP },          // NOT Really a 6800 instruction
										new opctableEntry { opc = "INC", opval = 0x4C, opattr = REGOK },
										new opctableEntry { opc = "INCA", opval = 0x4C, opattr = INHERENT },
										new opctableEntry { opc = "INCB", opval = 0x5C, opattr = INHERENT },
										new opctableEntry { opc = "INCL", opval = 0x006, opattr = PSOP },          // NOT Realy a 6800 instruction
										new opctableEntry { opc = "INS", opval = 0x31, opattr = INHERENT },
										new opctableEntry { opc = "INX", opval = 0x08, opattr = INHERENT },
										new opctableEntry { opc = "JMP", opval = 0x6E, opattr = TYPE7 },      // attr = TYPE7
										new opctableEntry { opc = "JSR", opval = 0xAD, opattr = TYPE7 },      // attr = TYPE7
										new opctableEntry { opc = "LDA", opval = 0x86, opattr = TYPE8 },
										new opctableEntry { opc = "LDAA", opval = 0x86, opattr = TYPEA },
										new opctableEntry { opc = "LDAB", opval = 0xC6, opattr = TYPEA },
										new opctableEntry { opc = "LDB", opval = 0xC6, opattr = TYPEA },
										new opctableEntry { opc = "LDS", opval = 0x8E, opattr = TYPE6 },
										new opctableEntry { opc = "LDX", opval = 0xCE, opattr = TYPE6 },
										new opctableEntry { opc = "LIB", opval = 0x006, opattr = PSOP },            // NOT Realy a 6800 instruction
										new opctableEntry { opc = "LSL", opval = 0x48, opattr = REGOK },
										new opctableEntry { opc = "LSLA", opval = 0x48, opattr = INHERENT },
										new opctableEntry { opc = "LSLB", opval = 0x58, opattr = INHERENT },
										new opctableEntry { opc = "LSR", opval = 0x44, opattr = REGOK },
										new opctableEntry { opc = "LSRA", opval = 0x44, opattr = INHERENT },
										new opctableEntry { opc = "LSRB", opval = 0x54, opattr = INHERENT },
										new opctableEntry { opc = "NAM", opval = 0x007, opattr = PSOP },          // NOT Really a 6800 instruction
										new opctableEntry { opc = "NEG", opval = 0x40, opattr = REGOK },
										new opctableEntry { opc = "NEGA", opval = 0x40, opattr = INHERENT },
										new opctableEntry { opc = "NEGB", opval = 0x50, opattr = INHERENT },
										new opctableEntry { opc = "NOP", opval = 0x01, opattr = INHERENT },
										new opctableEntry { opc = "OPT", opval = 0x08, opattr = PSOP },            // NOT Really a 6800 instruction
										new opctableEntry { opc = "ORA", opval = 0x8A, opattr = TYPE8 },
										new opctableEntry { opc = "ORAA", opval = 0x8A, opattr = TYPEA },
										new opctableEntry { opc = "ORAB", opval = 0xCA, opattr = TYPEA },
										new opctableEntry { opc = "ORB", opval = 0xCA, opattr = TYPEA },
										new opctableEntry { opc = "ORG", opval = 0x009, opattr = PSOP },            // NOT Really a 6800 instruction
										new opctableEntry { opc = "PAG", opval = 0x00A, opattr = PSOP },
										new opctableEntry { opc = "PSH", opval = 0x36, opattr = TYPE9 },     // A or B
										new opctableEntry { opc = "PSHA", opval = 0x36, opattr = INHERENT },
										new opctableEntry { opc = "PSHB", opval = 0x37, opattr = INHERENT },
										new opctableEntry { opc = "PUL", opval = 0x32, opattr = TYPE9 },     // A or B
										new opctableEntry { opc = "PULA", opval = 0x32, opattr = INHERENT },
										new opctableEntry { opc = "PULB", opval = 0x33, opattr = INHERENT },
										new opctableEntry { opc = "RMB", opval = 0x0B, opattr = PSOP },
										new opctableEntry { opc = "ROL", opval = 0x49, opattr = REGOK },
										new opctableEntry { opc = "ROLA", opval = 0x49, opattr = INHERENT },
										new opctableEntry { opc = "ROLB", opval = 0x59, opattr = INHERENT },
										new opctableEntry { opc = "ROR", opval = 0x46, opattr = REGOK },
										new opctableEntry { opc = "RORA", opval = 0x46, opattr = INHERENT },
										new opctableEntry { opc = "RORB", opval = 0x56, opattr = INHERENT },
										new opctableEntry { opc = "RTI", opval = 0x3B, opattr = INHERENT },
										new opctableEntry { opc = "RTS", opval = 0x39, opattr = INHERENT },
										new opctableEntry { opc = "SBA", opval = 0x10, opattr = INHERENT },
										new opctableEntry { opc = "SBC", opval = 0x82, opattr = TYPE8 },
										new opctableEntry { opc = "SBCA", opval = 0x82, opattr = TYPEA },
										new opctableEntry { opc = "SBCB", opval = 0xC2, opattr = TYPEA },
										new opctableEntry { opc = "SEC", opval = 0x0D, opattr = INHERENT },
										new opctableEntry { opc = "SEI", opval = 0x0F, opattr = INHERENT },
										new opctableEntry { opc = "SEV", opval = 0x0B, opattr = INHERENT },
										new opctableEntry { opc = "STA", opval = 0x97, opattr = TYPE0 },
										new opctableEntry { opc = "STAA", opval = 0x97, opattr = TYPE5 },
										new opctableEntry { opc = "STAB", opval = 0xD7, opattr = TYPE5 },
										new opctableEntry { opc = "STB", opval = 0xD7, opattr = TYPE5 },
										new opctableEntry { opc = "STS", opval = 0x9F, opattr = TYPE5 },
										new opctableEntry { opc = "STX", opval = 0xDF, opattr = TYPE5 },
										new opctableEntry { opc = "SUB", opval = 0x80, opattr = TYPE8 },
										new opctableEntry { opc = "SUBA", opval = 0x80, opattr = TYPEA },
										new opctableEntry { opc = "SUBB", opval = 0xC0, opattr = TYPEA },
										new opctableEntry { opc = "SWI", opval = 0x3F, opattr = INHERENT },
										new opctableEntry { opc = "TAB", opval = 0x16, opattr = INHERENT },
										new opctableEntry { opc = "TAP", opval = 0x06, opattr = INHERENT },
										new opctableEntry { opc = "TBA", opval = 0x17, opattr = INHERENT },
										new opctableEntry { opc = "TPA", opval = 0x07, opattr = INHERENT },
										new opctableEntry { opc = "TST", opval = 0x4D, opattr = REGOK },
										new opctableEntry { opc = "TSTA", opval = 0x4D, opattr = INHERENT },
										new opctableEntry { opc = "TSTB", opval = 0x5D, opattr = INHERENT },
										new opctableEntry { opc = "TSX", opval = 0x30, opattr = INHERENT },
										new opctableEntry { opc = "TTL", opval = 0x007, opattr = PSOP },           // NOT Really a 6800 instruction
										new opctableEntry { opc = "TXS", opval = 0x35, opattr = INHERENT },
										new opctableEntry { opc = "WAI", opval = 0x3E, opattr = INHERENT },
										new opctableEntry { opc = "WIDTH", opval = 0xC, opattr = PSOP },
										new opctableEntry { opc = "~~~~", opval = 0, opattr = 0 }};
            opctbl = optbl;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Runs a full build of the files listed in MakeFileName: copies the options into common,
        /// resets counters, line counters and the symbol table, opens the output files, then runs
        /// pass1 and, unless frmMain.stopBuild is set, pass2. Progress and aborts are reported
        /// through MessageLineOut, and it returns 0 in every case.
        /// </summary>
        public Int64 Compile(String MakeFileName, bool outputListing, bool outputObject, bool upperCaseOnly, bool dumpSymbols, List<string> excludeFromBuild)
        {
            int totalFiles;
            int iCount = 0;

            common.hdr_str = "6800Assembler 6800 Assembler (c) 1988-2013 Ixnenia Consulting Services";

            common.makeFilePath = Path.GetDirectoryName(MakeFileName);
            /* init variables */
            xfer_str = "";

            common.this_file = "";

            namex = "";
            namey = "";

            obj_buff = new byte[32];		/* max 32 bytes for S1 records */
            obj_line = "";
            line = "";
            errorLine = "";

            label = "";
            opcode = "";
            modifier = "";
            comment = "";

            common.obj = outputObject;
            common.listing = outputListing;
            common.uc_only = upperCaseOnly;
            common.syms = dumpSymbols;

            num_bytes = 0;		/* number of bytes for the line being processed */
            obj_cnt = 0;			/* number of bytes in assembled line */
            tot_obj_cnt = 0;		/* total object count for S1 records */
            obj_start = 0;		/* object file start address for S1 records */
            xfer_addr = 0;		/* starting address of program */
            opc_ptr = 0;			/* pointer to the current opcode in optab */
            pc = 0;			/* assembly program counter */
            addr_mode = 0;		/* addressing mode for current line */
            attr = 0;	/* attribute of the opcode */

            sym_count = 0;		/* count of symbols */

            common.pass = 0;
            common.line_cnt = 0;
            common.page = 0;
            common.curr_file = 0;
            common.tot_errors = 0;
            common.errors = 0;

            symtbl.Clear();

            // The page width defaults to 256 until a WIDTH line changes it; gap is derived from it
            // the same way WIDTH does.
            common.page_width = 256;
            common.gap = common.page_width - common.hdr_str.Length - (OFF_OPC);
            /* init vars */
            for (iCount = 0; iCount < common.NUM_INCL; iCount++)
                common.line_num[iCount] = 0;

            // The list was cleared above and is refilled with NUMSYMS blank entries, because
            // AddSymbol writes into existing slots by index rather than adding.
            for (iCount = 0; iCount < NUMSYMS; iCount++)
            {
                SymbolTableEntry tempVar = new SymbolTableEntry();
                tempVar.name = "";
                tempVar.addr = 0;
                symtbl.Add(tempVar);
            }

            for (iCount = 0; iCount < NUMERRORS; iCount++)
                common.error_list[iCount] = "";

            common.OpenOutputFiles(MakeFileName);

            if (frmMain.stopBuild == false)
            {
                common.MessageLineOut("Compiling Pass 1");

                // GetFileCount gives how many source files the project lists; both passes open
                // them by index 1 to totalFiles.
                totalFiles = common.GetFileCount(MakeFileName);
                pass1(totalFiles, MakeFileName, excludeFromBuild);
                if (frmMain.stopBuild == false)
                {
                    common.MessageLineOut("Compiling Pass 2");
                    // The first file's line counter is reset so pass 2 numbers its lines from 1
                    // again.
                    common.line_num[0] = 0;
                    
                    pass2(totalFiles, MakeFileName, excludeFromBuild);

                    if (frmMain.stopBuild == false)
                    {
                        common.MessageLineOut("Done");
                    }
                    else
                    {
                        common.MessageLineOut("User Aborted");
                    }
                }
                else
                {
                    common.MessageLineOut("User Aborted");
                }
            }
            else
            {
                common.MessageLineOut("User Aborted");
            }
           
            return 0;// Process is completely so return 0.
        }
        #endregion
    
    }
}
