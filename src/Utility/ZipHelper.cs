/*
 * Encoder and Decoder share one byte layout: 5 bytes of coder properties, then the uncompressed
 * length as 8 bytes, then the LZMA stream, written as two hex digits per byte. Decoder reads that
 * header back to configure the shared decoder and to know how many bytes to produce.
 */
using SevenZip.Compression.LZMA;
using System;
using System.IO;

namespace Utility
{
    /// <summary>
    /// LZMA-compresses UTF-8 text into an uppercase hex string and back. The encoder and decoder are
    /// single static instances shared by all calls, each used by one call at a time.
    /// </summary>
    public class ZipHelper
    {
        private static SevenZip.Compression.LZMA.Encoder _encoder = new SevenZip.Compression.LZMA.Encoder();
        private static SevenZip.Compression.LZMA.Decoder _decoder = new SevenZip.Compression.LZMA.Decoder();
        //字符压缩为16进制
        public static string Encoder(string str)
        {
            //字符转byte
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(str);

            using (MemoryStream input = new MemoryStream(inputBytes))
            using (MemoryStream output = new MemoryStream())
            {
                lock (_encoder)
                {
                    // The properties must come first, since Decoder reads exactly 5 bytes before
                    // the length; for "abc", which is 3 UTF-8 bytes, BitConverter writes the
                    // length in machine byte order, giving 03 00 00 00 00 00 00 00 on
                    // little-endian machines.
                    _encoder.WriteCoderProperties(output);
                    //除开编码属性长度和uncompressed size(8字节),剩余就是编码长度
                    output.Write(BitConverter.GetBytes(input.Length), 0, 8);
                    //lzma压缩
                    _encoder.Code(input, output, input.Length, -1, null);
                }
                //返回16进制字符串
                str = byteToHexStr(output.ToArray());
            }
            return str;
        }
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decoder(string str)
        {
            //转16进制byte
            byte[] unBytes = hexStrToByteArray(str);
            // The hex is converted first, so malformed hex throws before any stream is read.
            MemoryStream input = new MemoryStream(unBytes);
            MemoryStream output = new MemoryStream();
            //编码属性首5个字节
            byte[] properties = new byte[5];
            //从input里面读取5个字节到缓冲区properties
            if (input.Read(properties, 0, 5) != 5)
            {
                throw (new Exception("input .lzma is too short"));
            }
            lock (_decoder)
            {
                // The properties are set and Code runs inside the same lock, so no other call can
                // reconfigure the shared decoder in between.
                _decoder.SetDecoderProperties(properties);
                //设置uncompressed size
                long outSize = 0;
                // Rebuilds the length low byte first, so 03 00 00 00 00 00 00 00 gives 3; a stream
                // that ends inside these 8 bytes throws.
                for (int i = 0; i < 8; i++)
                {
                    int v = input.ReadByte();
                    if (v < 0)
                    {
                        throw (new Exception("Can't Read 1"));
                    }
                    outSize |= ((long)v) << (8 * i);
                }
                //(减去首5区块字节和uncompressed size(8字节))=input->position后面都是真实压缩内容
                long compressedSize = input.Length - input.Position;
                //解压缩
                _decoder.Code(input, output, compressedSize, outSize, null);
            }
            // Code writes outSize bytes, which are turned back into text with UTF-8 to mirror
            // Encoder's GetBytes.
            str = System.Text.Encoding.UTF8.GetString(output.ToArray());
            output.Close();
            return str;
        }
        /// <summary>
        /// byte[]转换为16进制
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string byteToHexStr(byte[] bytes)
        {
            // Each byte becomes two uppercase digits, so bytes 10 and 255 give "0AFF", and a null
            // array gives an empty string.
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }
        /// 将16进制字符串转换为byte数组
        private static byte[] hexStrToByteArray(string hexString)
        {
            // Spaces are removed first, so "0A FF" parses like "0AFF"; Convert.ToByte accepts
            // either letter case and throws on any non-hex pair.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
            {
                throw new ArgumentException("十六进制字符串长度不对");
            }
            byte[] retu = new byte[hexString.Length / 2];
            for (int i = 0; i < retu.Length; ++i)
            {
                retu[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Trim(), 16);
            }
            return retu;
        }
    }
}
