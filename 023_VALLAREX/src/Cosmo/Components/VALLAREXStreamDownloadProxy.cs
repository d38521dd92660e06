/*
 * Fetches a named resource from the stream service and hands it back as a temp file, a file at a
 * chosen path, or a byte array in memory. GetDataAsTempFile does the transfer. It calls GetStream
 * once. Unless that first response is already the last chunk, it keeps calling GetNextchunk with
 * the id it got back and appends every chunk to one temp file. GetDataAsStream and GetDataAsFile
 * call it first, then either read the temp file into memory and delete it, or move it to the
 * caller's path. The metadata from the first stream response passes through every wrapper
 * unchanged.
 */
using System;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Configuration;
using VALLAREX.Utils.Trace;
using System.IO;

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// Metadata of a downloaded resource, copied from the first StreamResponse1; it carries no
    /// content.
    /// </summary>
    public class DownloadResponse
    {
        public bool UpToDate;
        public bool NameExists;
        public string Version;
        public DateTime ContentDate;
    }

    public class DownloadAsStreamResponse
    {
        public DownloadResponse ResourceInfo = new DownloadResponse();
        public byte[] Content;

        /// <summary>
        /// Copies the four metadata fields, then reads the whole temp file into Content. When
        /// TempFilePath names no existing file, such as the empty default used when the server sent
        /// no content, Content stays null. The temp file is left on disk; GetDataAsStream deletes
        /// it after this constructor returns.
        /// </summary>
        public DownloadAsStreamResponse(DownloadAsTempFileResponse pResponseAsFileProxy)
        {
            ResourceInfo.UpToDate = pResponseAsFileProxy.ResourceInfo.UpToDate;
            ResourceInfo.NameExists = pResponseAsFileProxy.ResourceInfo.NameExists;
            ResourceInfo.Version = pResponseAsFileProxy.ResourceInfo.Version;
            ResourceInfo.ContentDate = pResponseAsFileProxy.ResourceInfo.ContentDate;

            if (File.Exists(pResponseAsFileProxy.TempFilePath))
            {
                Content=File.ReadAllBytes(pResponseAsFileProxy.TempFilePath);
            }
        }
        
    }
    public class DownloadAsTempFileResponse
    {
        public DownloadResponse ResourceInfo = new DownloadResponse();
        public string TempFilePath="";
        /// <summary>
        /// Used by the multi-chunk path in GetDataAsTempFile, which sets TempFilePath and
        /// ResourceInfo itself.
        /// </summary>
        public DownloadAsTempFileResponse()
        { 
        }
        /// <summary>
        /// Used for a single-chunk response: writes the content to a new uniquely named .tmp file
        /// under the temp root. A null Content leaves TempFilePath as "", so later File.Exists
        /// checks are false. A non-null empty array still gives a zero-byte file.
        /// </summary>
        public DownloadAsTempFileResponse(StreamResponse1 pStreamResponse1)
        {
        ResourceInfo.UpToDate=pStreamResponse1.UpToDate;
        ResourceInfo.NameExists=pStreamResponse1.NameExists;
        ResourceInfo.Version=pStreamResponse1.Version; 
        ResourceInfo.ContentDate =pStreamResponse1.ContentDate;

        if (pStreamResponse1.Content != null)
        {
            this.TempFilePath = Path.Combine(WSIOTempManager.GetRootTempPath(), Guid.NewGuid().ToString() + ".tmp");
            File.WriteAllBytes(TempFilePath, pStreamResponse1.Content);
        }

        }
    }
    public class DownloadRequest 
    {
        public bool RaiseEXceptionIfResourceNotFound;
        public bool ShowWaitForm;
        /// <summary>
        /// Passed to the service unchanged; its Name also appears in the not-found message.
        /// </summary>
        public StreamRequest1 StreamRequest1 = new StreamRequest1();
    }
    public class DownloadAsSpecifiedFileRequest :DownloadRequest 
    {
        public string FileName="";
        public bool OverWrite=true;
    }

    public static class VALLAREXStreamDownloadProxy
    {

        /// <summary>
        /// The temp file is read fully into memory before it is deleted, so the whole resource must
        /// fit in memory. A failed delete is only traced as a warning, and the response already
        /// built is still returned.
        /// </summary>
        public static DownloadAsStreamResponse GetDataAsStream(DownloadRequest pStreamRequest) 
        {
            using (TraceContext lContext = new TraceContext())
            {
                DownloadAsTempFileResponse lResponseAsFileProxy = GetDataAsTempFile(pStreamRequest);
                DownloadAsStreamResponse lDownloadAsStreamResponse = null;
                lDownloadAsStreamResponse = new DownloadAsStreamResponse(lResponseAsFileProxy);
                try
                {
                    if (File.Exists(lResponseAsFileProxy.TempFilePath))
                    {
                        File.Delete(lResponseAsFileProxy.TempFilePath);
                    }
                }
                catch (Exception lEx)
                {
                    lContext.TraceError(lEx, System.Diagnostics.TraceEventType.Warning);
                }
                return lDownloadAsStreamResponse;
            }
        }



        /// <summary>
        /// Returns only the metadata; the content is moved from the temp file to FileName. With
        /// OverWrite set, an existing destination is deleted first. With it clear and the
        /// destination present, File.Move throws. When no temp file exists, nothing is written, but
        /// the metadata is still returned.
        /// </summary>
        public static DownloadResponse GetDataAsFile(DownloadAsSpecifiedFileRequest pStreamRequest) 
        {
            using (TraceContext lTrace = new TraceContext())
            {
                DownloadAsTempFileResponse lTempFileResponse = VALLAREXStreamDownloadProxy.GetDataAsTempFile(pStreamRequest);
                if (System.IO.File.Exists(lTempFileResponse.TempFilePath))
                {
                    if (pStreamRequest.OverWrite)
                    {
                        if (System.IO.File.Exists(pStreamRequest.FileName))
                        {
                            File.Delete(pStreamRequest.FileName);
                        }
                    }
                    System.IO.File.Move(lTempFileResponse.TempFilePath, pStreamRequest.FileName);
                }
                return lTempFileResponse.ResourceInfo;
            }
        }



        public static DownloadAsTempFileResponse GetDataAsTempFile(DownloadRequest pStreamRequest) 
        {
            using (TraceContext lTrace = new TraceContext())
            {
                // Checked before the wait form, so a null request never shows one.
                if (pStreamRequest == null)
                {
                    throw new Exception("pStreamRequest==null");
                }
                if (pStreamRequest.ShowWaitForm)
                {
                    VALLAREX.Utils.Windows.Forms.CWaitForm.displayWaitFormBouncing("Scaricamento file", "Attendere prego", VALLAREX.Utils.Windows.Forms.waitFormStyle.Hourglass, VALLAREX.Utils.Windows.Forms.VALLAREXFormStartPosition.DownRight);
                }
                // The finally block removes a wait form shown above even when the service call or
                // a file write throws; those exceptions still reach the caller.
                try
                {
                    lTrace.TraceMessage("pStreamRequest=" + pStreamRequest.ToString());

                    IWKIStreamDownload1 lStreamProxy = (IWKIStream1)DynaCaller.Invoke(typeof(IWKIStream1));

                    StreamResponse1 lStreamResponse1 = lStreamProxy.GetStream(pStreamRequest.StreamRequest1);
                    // A missing resource is an error only when the caller asks for it. Otherwise
                    // the response goes on with NameExists false.
                    if (!lStreamResponse1.NameExists && pStreamRequest.RaiseEXceptionIfResourceNotFound)
                    {
                        throw new Exception("File " + pStreamRequest.StreamRequest1.Name + " was not found");
                    }

                    DownloadAsTempFileResponse lRetval = null;
                    lTrace.TraceMessage("IsLastChunk=" + lStreamResponse1.IsLastChunk);
                    // A response marked as the last chunk is written in one step. Otherwise chunks
                    // are written to the file one at a time as they arrive.
                    if (lStreamResponse1.IsLastChunk)
                    {
                        lRetval = new DownloadAsTempFileResponse(lStreamResponse1);
                    }
                    else
                    {
                        string lFileName = Path.Combine(WSIOTempManager.GetRootTempPath(), Guid.NewGuid().ToString() + ".tmp");
                        using (FileStream lTempFile = new FileStream(lFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                        {

                            // scrivo subito il primo chunk
                            lTempFile.Write(lStreamResponse1.Content, 0, lStreamResponse1.Content.Length);

                            // Each chunk request carries the id returned by the previous response.
                            // For three chunks: GetStream returns chunk 1 with id A,
                            // GetNextchunk(A) returns chunk 2 with id B, and GetNextchunk(B)
                            // returns chunk 3 marked last, which ends the loop.
                            NextChunkRequest1 lNextChunkRequest1 = new NextChunkRequest1();
                            lTrace.TraceMessage("lStreamResponse1.NextChunkId=" + lStreamResponse1.NextChunkId);
                            lNextChunkRequest1.ChunkId = lStreamResponse1.NextChunkId;
                            while (true)
                            {
                                lTrace.TraceMessage("lNextChunkRequest1.ChunkId=" + lNextChunkRequest1.ChunkId);
                                NextChunkResponse1 lNextChunkResponse1 = lStreamProxy.GetNextchunk(lNextChunkRequest1);
                                lTrace.TraceMessage("lNextChunkResponse1.IsLastChunk=" + lNextChunkResponse1.IsLastChunk + " NextChunkId=" + lNextChunkResponse1.NextChunkId);

                                // Written before the last-chunk test, so the final chunk's content
                                // is included.
                                lTempFile.Write(lNextChunkResponse1.Content, 0, lNextChunkResponse1.Content.Length);

                                if (lNextChunkResponse1.IsLastChunk)
                                {
                                    lTrace.TraceMessage("exiting");
                                    break;
                                }
                                lNextChunkRequest1.ChunkId = lNextChunkResponse1.NextChunkId;
                            }
                            // Metadata comes from the first response only; the chunk responses
                            // contribute only content and ids.
                            lRetval = new DownloadAsTempFileResponse();
                            lRetval.TempFilePath = lFileName;

                            lRetval.ResourceInfo.UpToDate = lStreamResponse1.UpToDate;
                            lRetval.ResourceInfo.ContentDate = lStreamResponse1.ContentDate;
                            lRetval.ResourceInfo.NameExists = lStreamResponse1.NameExists;
                            lRetval.ResourceInfo.Version = lStreamResponse1.Version;

                        }
                    }
                    // Stamps the file with the server's content date. This is skipped when there
                    // is no temp file or when the date is DateTime.MinValue, the default value.
                    if (File.Exists(lRetval.TempFilePath) && (lRetval.ResourceInfo.ContentDate != DateTime.MinValue))
                    {
                        File.SetLastWriteTime(lRetval.TempFilePath, lRetval.ResourceInfo.ContentDate);
                    }

                    return lRetval;
                }
                finally
                {
                    if (pStreamRequest.ShowWaitForm)
                    {
                        VALLAREX.Utils.Windows.Forms.CWaitForm.removeWaitForm();
                    }
                }
            }
        }



    }

}
