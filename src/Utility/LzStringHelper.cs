/*
 * Runs an LZW-style compression that writes variable-width codes as Base64 characters. Codes 0, 1
 * and 2 are reserved: 0 marks an 8-bit literal, 1 a 16-bit literal, and 2 the end of the data. New
 * dictionary entries therefore start at 3. The code width numBits grows by one each time enlargeIn
 * counts down to zero.
 */
using System.Collections.Generic;
using System.Text;

namespace Utility
{
    /// <summary>
    /// lz-string 的 compressToBase64, 与网站解码的结果逐字节一致
    /// </summary>
    public class LzStringHelper
    {
        private const string KeyStrBase64 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";

        public static string CompressToBase64(string input)
        {
            // Only null returns an empty string. An empty input still goes through the end marker
            // and padding below and yields "Q===".
            if (input == null)
            {
                return string.Empty;
            }
            var dictionary = new Dictionary<string, int>();
            // Characters already given a dictionary code but not yet written. Their first emission
            // writes the literal instead of the code.
            var toCreate = new HashSet<string>();
            var data = new StringBuilder();
            string w = string.Empty;
            // A 2-bit width covers codes 0 to 3, enough for the three reserved codes and the first
            // new entry.
            int enlargeIn = 2, dictSize = 3, numBits = 2, dataVal = 0, position = 0;

            // 低位先写, 每 6 位输出一个 Base64 字符
            void Write(int value, int bits)
            {
                for (int i = 0; i < bits; i++)
                {
                    // Bits go in lowest first, but dataVal shifts left, so the first bit written
                    // becomes the top bit of its 6-bit group. Write(2, 2) pushes 0 and then 1.
                    dataVal = (dataVal << 1) | (value & 1);
                    value >>= 1;
                    if (position == 5)
                    {
                        position = 0;
                        data.Append(KeyStrBase64[dataVal]);
                        dataVal = 0;
                    }
                    else
                    {
                        position++;
                    }
                }
            }

            void Enlarge()
            {
                // Starting from enlargeIn 2 and numBits 2, two calls set enlargeIn to 4 and
                // numBits to 3.
                if (--enlargeIn == 0)
                {
                    enlargeIn = 1 << numBits;
                    numBits++;
                }
            }

            void Emit()
            {
                if (toCreate.Contains(w))
                {
                    // Characters below 256 go out as flag 0 plus 8 bits. Others, such as Chinese
                    // characters, go out as flag 1 plus 16 bits.
                    if (w[0] < 256)
                    {
                        Write(0, numBits);
                        Write(w[0], 8);
                    }
                    else
                    {
                        Write(1, numBits);
                        Write(w[0], 16);
                    }
                    // A literal costs one Enlarge step of its own, on top of the one every
                    // emission takes.
                    Enlarge();
                    toCreate.Remove(w);
                }
                else
                {
                    Write(dictionary[w], numBits);
                }
                Enlarge();
            }

            foreach (char ch in input)
            {
                string c = ch.ToString();
                if (!dictionary.ContainsKey(c))
                {
                    dictionary[c] = dictSize++;
                    toCreate.Add(c);
                }
                // Extends the current phrase w while w plus the next character is known. Otherwise
                // it emits w, gives the longer phrase the next code, and restarts the phrase from
                // the character.
                string wc = w + c;
                if (dictionary.ContainsKey(wc))
                {
                    w = wc;
                }
                else
                {
                    Emit();
                    dictionary[wc] = dictSize++;
                    w = c;
                }
            }
            // Flushes the last phrase. An empty input has none.
            if (w != string.Empty)
            {
                Emit();
            }
            Write(2, numBits);
            // Shifts in zeros until a 6-bit group is complete. If the end marker left position at
            // 0, this adds a whole zero character ('A').
            while (true)
            {
                dataVal <<= 1;
                if (position == 5)
                {
                    data.Append(KeyStrBase64[dataVal]);
                    break;
                }
                position++;
            }
            // 补足 4 的倍数: 余 1 补 3 个, 余 2 补 2 个, 余 3 补 1 个
            return data.ToString() + new string('=', new[] { 0, 3, 2, 1 }[data.Length % 4]);
        }
    }
}
