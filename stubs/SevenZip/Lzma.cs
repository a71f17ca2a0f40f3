// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA coders, which no package serves: only the
// members that Utility/ZipHelper.cs calls, handing the raw LZMA work on to SharpCompress's LzmaStream.
using SharpCompress.Compressors.LZMA;
using System.IO;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private readonly LzmaEncoderProperties _properties = new LzmaEncoderProperties();

        /// <summary>
        /// Writes the 5 property bytes that the decoder needs before the data.
        /// </summary>
        public void WriteCoderProperties(Stream outStream)
        {
            using (var lzma = new LzmaStream(_properties, false, new MemoryStream()))
            {
                outStream.Write(lzma.Properties, 0, lzma.Properties.Length);
            }
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            var lzma = new LzmaStream(_properties, false, outStream);
            inStream.CopyTo(lzma);
            lzma.Dispose();
        }
    }

    public class Decoder
    {
        private byte[] _properties;

        public void SetDecoderProperties(byte[] properties)
        {
            _properties = properties;
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            using (var lzma = new LzmaStream(_properties, inStream, inSize, outSize))
            {
                lzma.CopyTo(outStream);
            }
        }
    }
}
