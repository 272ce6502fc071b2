/*
 * Streams a POST request body made of three parts, a header byte array, a data stream and a footer
 * byte array, in chunks so the caller can report progress between writes. The constructor only
 * creates the request. Header, DataStream, Footer, RequestStream and a positive ChunkSize must all
 * be set before the first UploadChunk call. CurrentPosition counts bytes written across the three
 * parts as one sequence, and UploadChunk and PercentComplete both derive from it which part comes
 * next.
 */
using System;
using System.Web;

namespace LiveUpload.YouTube
{
    internal class UploadContext
    {
        private System.Net.HttpWebRequest request;
        private byte[] header;
        private System.IO.Stream dataStream;
        private byte[] footer;
        private System.IO.Stream requestStream;

        private long currentPosition;
        private int chunkSize;

        public UploadContext(string url)
        {
            request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Method = "POST";
            // A value of -1 is Timeout.Infinite, which disables the request timeout so a long
            // upload is not cut off.
            request.Timeout = -1;
        }

        public System.Net.HttpWebRequest Request
        {
            get { return request; }
            set { request = value; }
        }

        public byte[] Header
        {
            get { return header; }
            set { header = value; }
        }

        public System.IO.Stream DataStream
        {
            get { return dataStream; }
            set { dataStream = value; }
        }

        public byte[] Footer
        {
            get { return footer; }
            set { footer = value; }
        }

        public System.IO.Stream RequestStream
        {
            get { return requestStream; }
            set { requestStream = value; }
        }

        public long CurrentPosition
        {
            get { return currentPosition; }
        }

        public int ChunkSize
        {
            get { return chunkSize; }
            set { chunkSize = value; }
        }

        /// <summary>
        /// Each call writes from only one part, so a chunk never spans a boundary: with a 100-byte
        /// header and ChunkSize 64, calls write 64 and then 36 header bytes before any data.
        /// Returns true while bytes remain, so callers loop until it returns false.
        /// </summary>
        public bool UploadChunk()
        {
            if (currentPosition < header.LongLength)
            {
                int bytesRemaining = (int)(header.LongLength - currentPosition);
                int bytesToWrite = Math.Min(chunkSize, bytesRemaining);
                int position = Convert.ToInt32(currentPosition);
                requestStream.Write(header, position, bytesToWrite);

                currentPosition += bytesToWrite;
            }
            else if (currentPosition < header.LongLength + dataStream.Length)
            {
                // The data stream is read from its current position and its Length must be
                // available, so it has to be seekable and start at 0 for the offsets to line up.
                long bytesRemaining = header.LongLength + dataStream.Length - currentPosition;
                int bytesToWrite = (int)Math.Min(chunkSize, bytesRemaining);
                byte[] data = new byte[bytesToWrite];
                int offset = 0;
                int numBytesToRead = bytesToWrite;

                while (numBytesToRead > 0)
                {
                    // Read may return anything from 0 to numBytesToRead.
                    int numBytesRead = dataStream.Read(data, offset, numBytesToRead);

                    if (numBytesRead <= 0)
                    {
                        // The end of the file has been reached.
                        throw new System.IO.EndOfStreamException(string.Format("End of file reached with {0} bytes left to read", numBytesToRead));
                    }

                    // Advance the temporary variables.
                    numBytesToRead -= numBytesRead;
                    offset += numBytesRead;
                }

                requestStream.Write(data, 0, bytesToWrite);

                currentPosition += bytesToWrite;
            }
            else
            {
                int bytesRemaining = (int)(header.LongLength + dataStream.Length + footer.LongLength - currentPosition);
                int bytesToWrite = Math.Min(chunkSize, bytesRemaining);
                // The footer offset is the position minus both earlier parts: a 100-byte header
                // and 1000 bytes of data at position 1100 give offset 0.
                int position = Convert.ToInt32(currentPosition - header.LongLength - dataStream.Length);
                requestStream.Write(footer, position, bytesToWrite);

                currentPosition += bytesToWrite;
            }

            return currentPosition < (header.LongLength + dataStream.Length + footer.LongLength);
        }

        public int PercentComplete
        {
            // Integer arithmetic truncates: 550 of 1200 bytes gives 55000 / 1200 = 45.
            get { return Convert.ToInt32(currentPosition * 100 / (header.LongLength + dataStream.Length + footer.LongLength)); }
        }
    }
}
