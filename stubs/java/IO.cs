// Replacement for the Java emulation layer (java.io): byte streams over System.IO.Stream.
using System.IO;

namespace java.io
{
    public class InputStream
    {
        public readonly Stream stream_;

        public InputStream(Stream stream) { stream_ = stream; }

        public InputStream(byte[] data) : this(new MemoryStream(data)) { }

        public int Read() { return stream_.ReadByte(); }

        public void Close() { stream_.Dispose(); }
    }

    public class OutputStream
    {
        public readonly Stream stream_;

        public OutputStream(Stream stream) { stream_ = stream; }

        public OutputStream() : this(new MemoryStream()) { }

        public void Write(int b) { stream_.WriteByte((byte)b); }

        public byte[] ToByteArray() { return ((MemoryStream)stream_).ToArray(); }

        public void Close() { stream_.Dispose(); }
    }
}
