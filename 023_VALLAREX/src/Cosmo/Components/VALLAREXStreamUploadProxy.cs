/*
 * Uploads a local file to the stream service in fixed-size chunks. It can skip the upload when the
 * service reports that the stored content is up to date. SendStream validates the UploadRequest.
 * If asked, it computes an MD5 of the source and queries GetDataInfo. It then reads the file chunk
 * by chunk, flags the first and last pieces, and sends each one through the same service proxy.
 * Chunks go out in file order because the read position advances by each chunk's size.
 */
using System;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Configuration;
using System.IO;
using VALLAREX.Utils.Trace;
using System.Security.Cryptography;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Components
{
    public class UploadRequest
    {
        public bool CheckHashBeforSend;
        public bool Overwrite;
        public string SourceName = "";
        public string TargetName = "";
        /// <summary>
        /// Default size of each uploaded chunk, in bytes.
        /// </summary>
        public int ChunkSizeInBytes = 10000000;
        /// <summary>
        /// Called by SendStream before anything is read or sent. It throws on the first failing
        /// rule, checked in this order: target, source, chunk size, source existence.
        /// </summary>
        public void CheckIsValid()
        {
            if (string.IsNullOrEmpty(this.TargetName))
            {
                throw new Exception("TargetName property is null or empty");
            }
            if (string.IsNullOrEmpty(this.SourceName))
            {
                throw new Exception("SourceName property is null or empty");
            }
            if (this.ChunkSizeInBytes < 1)
            {
                throw new Exception("ChunkSizeInBytes must be greate then 0");
            }
            if (!File.Exists(this.SourceName))
            {
                throw new Exception("File" + this.SourceName + " does not exists");
            }
        }

        public override string ToString()
        {
            return "CheckHashBeforSend=" + CheckHashBeforSend + " TargetName=" + TargetName + " SourceName=" + SourceName + " Overwrite=" + Overwrite + " ChunkSizeInBytes=" + ChunkSizeInBytes;
        }
    }
    public static class VALLAREXStreamUploadProxy
    {
        /// <summary>
        /// Sends the name and current hash to the service and returns its answer unchanged;
        /// SendStream reads only IsUpToDate from it.
        /// </summary>
        public static DataCheckResponse1 GetDataInfo(StreamUpToDateRequest1 pStreamUpToDateReqeust1 )
        {
            using (TraceContext lContext = new TraceContext())
            {
                if (pStreamUpToDateReqeust1 == null)
                {
                    throw new Exception("StreamUpToDateReqeust1==null");
                }

                lContext.TraceMessage("StreamUpToDateReqeust1="+pStreamUpToDateReqeust1.ToString());

                IWKIStreamUpload1 lStreamProxy = (IWKIStream1)DynaCaller.Invoke(typeof(IWKIStream1));

                return lStreamProxy.GetDataInfo(pStreamUpToDateReqeust1);
            }
        }
        public static void SendStream(UploadRequest pStreamToServerContent1Proxy)
        {
        using (TraceContext lContext = new TraceContext())
        {
            if (pStreamToServerContent1Proxy == null)
            {
                throw new Exception("pStreamToServerContent1Proxy==null");
            }
            pStreamToServerContent1Proxy.CheckIsValid();
            
            FileInfo lFileInfo = new FileInfo(pStreamToServerContent1Proxy.SourceName);
            bool lSend = true;
            // The MD5 of the whole source file is sent with TargetName, and the upload is skipped
            // when the service answers that the content is up to date.
            if (pStreamToServerContent1Proxy.CheckHashBeforSend)
            {
                StreamUpToDateRequest1 lStreamUpToDateRequest = new StreamUpToDateRequest1();
                lStreamUpToDateRequest.Name = pStreamToServerContent1Proxy.TargetName;
                lStreamUpToDateRequest.ContentCurrentHash = Hash.MD5CalcFile(pStreamToServerContent1Proxy.SourceName);
                lContext.TraceMessage("Hash of " + pStreamToServerContent1Proxy.SourceName + " is " + lStreamUpToDateRequest.ContentCurrentHash);
                DataCheckResponse1 lStreamUpToDateResponse = GetDataInfo(lStreamUpToDateRequest);
                if (lStreamUpToDateResponse.IsUpToDate)
                {
                    lSend = false;
                }

            }
            if (lSend == false)
            {
                lContext.TraceMessage("HashWasCheckandisThe same. SKipping copy to server of " + pStreamToServerContent1Proxy.SourceName);
                return;
            }


            lContext.TraceMessage("file Length=" + lFileInfo.Length);
            IWKIStreamUpload1 lStreamProxy = (IWKIStream1)DynaCaller.Invoke(typeof(IWKIStream1));
            
            // Worked sizes: a 25000000-byte file with the default chunk size sends 10000000,
            // 10000000 and then 5000000 bytes. The third is flagged last because 20000000 +
            // 10000000 >= 25000000. A file of exactly 10000000 bytes is one chunk, both first and
            // last.
            long lCurrentPosition = 0;
              StreamToServerContent1 lStreamToServerContent1 ;
            do
            {                
                lStreamToServerContent1 = new StreamToServerContent1();
                lStreamToServerContent1.IsFirstChunk = (lCurrentPosition == 0) ? true : false;
                long lChunkSize = pStreamToServerContent1Proxy.ChunkSizeInBytes;
                // Because of >=, a chunk that ends exactly at the end of the file is the last one.
                // An empty file sends a single zero-length chunk flagged both first and last.
                if (lCurrentPosition + pStreamToServerContent1Proxy.ChunkSizeInBytes >= lFileInfo.Length)
                {
                    lChunkSize = lFileInfo.Length - lCurrentPosition;
                    lStreamToServerContent1.IsLastChunk = true;
                }
                else
                {
                    lStreamToServerContent1.IsLastChunk = false;
                }
                lStreamToServerContent1.Name = pStreamToServerContent1Proxy.TargetName;
                lStreamToServerContent1.Overwrite = pStreamToServerContent1Proxy.Overwrite;

                // The file is reopened for each chunk and positioned at the running offset. Read
                // sharing lets other readers open it meanwhile.
                using (FileStream lFile = new FileStream(pStreamToServerContent1Proxy.SourceName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {                    
                    lFile.Position = lCurrentPosition;
                    byte[] lContent = new byte[lChunkSize];
                    // The cast to int holds because lChunkSize never exceeds ChunkSizeInBytes,
                    // which is an int.
                    lFile.Read(lContent, 0, (int)lChunkSize);

                    lStreamToServerContent1.Content = lContent;
                    lCurrentPosition +=  lChunkSize;
                }

                lStreamProxy.SendStream(lStreamToServerContent1);
                
            } while (lStreamToServerContent1.IsLastChunk==false);

        }
        }

    }
}
