/*
 * Builds a POST request with no timeout and writes its body in chunks: the header bytes, then the
 * data stream, then the footer bytes. Before calling UploadChunk, a caller must set Header,
 * DataStream, Footer, ChunkSize and RequestStream. UploadChunk is then called repeatedly until it
 * returns false, while PercentComplete reports progress from the shared byte position.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Windows.Forms;

using Microsoft.WindowsLive.PublishPlugins;
using LiveUpload.Facebook.Properties;

namespace LiveUpload.Facebook
{
    public class UploadContext
    {
        private HttpWebRequest request;
        private byte[] header;
        private Stream dataStream;
        private byte[] footer;
        private Stream requestStream;
        /// <summary>
        /// Counts bytes written across all three sections together; only UploadChunk advances it,
        /// and each section's offset is derived by subtracting the lengths before it.
        /// </summary>
        private long currentPosition;
        private int chunkSize;

        public UploadContext(string url)
        {
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // A value of -1 means no time limit, so a long upload is not cut off by the default
            // timeout.
            request.Timeout = -1;
        }

        public HttpWebRequest Request
        {
            get
            {
                return request;
            }

            set 
            { 
                request = value;
            }
        }

        public byte[] Header
        {
            get 
            { 
                return header;
            }

            set
            {
                header = value;
            }
        }

        public Stream DataStream
        {
            get 
            { 
                return dataStream;
            }
            
            set
            {
                dataStream = value;
            }
        }

        public byte[] Footer
        {
            get 
            { 
                return footer;
            }

            set 
            { 
                footer = value;
            }
        }

        public Stream RequestStream
        {
            get
            {
                return requestStream;
            }

            set
            {
                requestStream = value;
            }
        }

        public long CurrentPosition
        {
            get
            {
                return currentPosition;
            }
        }

        public int ChunkSize
        {
            get
            {
                return chunkSize;
            }

            set
            {
                chunkSize = value;
            }
        }
        /// <summary>
        /// Each call writes at most chunkSize bytes from the single section the position falls in,
        /// so a chunk never spans two sections. With a 100-byte header and chunkSize 64, the first
        /// call writes 64 bytes, the second writes 36, and the third starts on the data.
        /// </summary>
        public bool UploadChunk()
        {
            if (currentPosition < header.LongLength)
            {
                int length = Math.Min(chunkSize, (int)(header.LongLength - currentPosition));
                int position = Convert.ToInt32(currentPosition);
                requestStream.Write(header, position, length);
                currentPosition += length;
            }
            else if (currentPosition < (header.LongLength + dataStream.Length))
            {
                // The data is read from the stream's current position without seeking, so the
                // stream must start at its beginning and must not be read elsewhere between calls.
                int length = Math.Min(chunkSize, (int)((header.LongLength + dataStream.Length) - currentPosition));
                int bytesRead = 0;

                byte[] data = new byte[length];
                int offset = 0;
                int count = length;

                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // whole chunk is filled.
                while (count > 0)
                {
                    bytesRead = dataStream.Read(data, offset, count);
                    if (bytesRead <= 0)
                    {
                        // Thrown when the stream ends before delivering the bytes its Length
                        // promised.
                        throw new EndOfStreamException(string.Format("End of file reached with {0} bytes left to read", count));
                    }
                    else
                    {
                        count -= bytesRead;
                        offset += bytesRead;
                    }
                }

                requestStream.Write(data, 0, length);
                currentPosition += length;
            }
            else
            {
                int length = Math.Min(chunkSize, (int)((header.LongLength + dataStream.Length + footer.LongLength) - currentPosition));
                // With header 100, data 1000 and footer 50, position 1120 gives footer offset 20
                // and a length of at most 30.
                int position = Convert.ToInt32(currentPosition - header.LongLength - dataStream.Length);
                requestStream.Write(footer, position, length);
                currentPosition += length;
            }
            // Returns true while any byte of the three sections is still unwritten.
            return (currentPosition < (header.LongLength + dataStream.Length + footer.LongLength));
        }

        public int PercentComplete
        {
            get
            {
                // Multiplying by 100 before dividing keeps integer precision; for example, 550 of
                // 1100 bytes gives 50.
                return Convert.ToInt32((currentPosition * 100) / (header.LongLength + dataStream.Length + footer.LongLength));
            }
        }
    }
}
