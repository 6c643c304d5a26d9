/*
 * Static helpers that turn files or strings into compressed data and back, using SharpZipLib's
 * GZip, Zip, BZip2 and deflate streams and the framework's GZipStream. The string helpers encode
 * text as UTF-8, compress it and return Base64. Their partners decode the Base64, decompress and
 * rebuild the text, so each decoder expects the format its partner writes. The pairs are
 * GZipFile/UnGzipFile on strings, Compress(string)/DeCompress,
 * CompressStringToString/DecompressStringToString, Y_compress/J_Decompress,
 * CompressString/DecompressString and yasuo/jieya. The file helpers and the Zip string pair catch
 * failures and return false or an empty result; the byte-array Compress and Decompress rethrow,
 * and the rest let exceptions propagate.
 */
using System;
using System.Timers;

using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Checksum;


namespace socket_Test.Gzip
{
    public class ZipAndUnzipFile
    {

        public ZipAndUnzipFile()
        {

        }
        #region 不能解压缩

        /// <summary>
        /// 压缩GZIP文件
        /// </summary>
        /// <param name="sourcefilename"></param>
        /// <param name="zipfilename"></param>
        /// <returns></returns>
        public static byte[] GZipFile1(string sourcefilename, string zipfilename)
        {
            // Stays empty if a step inside the try fails, so the caller gets a zero-length array
            // for those failures.
            byte[] zipBytes = new byte[0];
            FileStream fileStream = File.OpenRead(sourcefilename);
            // File.Open with FileMode.Create opens the file for both reading and writing, which
            // the read-back below needs.
            FileStream fileStream2 = File.Open(zipfilename, FileMode.Create);
            GZipOutputStream gZipOutputStream = new GZipOutputStream(fileStream2);
            try
            {
                byte[] buffer = new byte[fileStream.Length];
                // The whole source is loaded into one buffer sized from the file length and
                // compressed in a single write.
                fileStream.Read(buffer, 0, (int)fileStream.Length);
                gZipOutputStream.Write(buffer, 0, buffer.Length);
                // Finish writes the gzip trailer without closing fileStream2, so the compressed
                // file can still be rewound and read back.
                gZipOutputStream.Finish();
                fileStream2.Position = 0;
                byte[] buffer1 = new byte[(int)fileStream2.Length];
                fileStream2.Read(buffer1, 0, (int)fileStream2.Length);
                zipBytes = buffer1;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
            fileStream.Close();
            // Closing the gzip stream also closes fileStream2, because SharpZipLib streams own
            // their base stream by default.
            gZipOutputStream.Close();
            return zipBytes;
        }

        /// <summary>
        /// 压缩GZIP文件
        /// </summary>
        /// <param name="sourcefilename"></param>
        /// <param name="zipfilename"></param>
        /// <returns></returns>
        public static bool GZipFile(string sourcefilename, string zipfilename)
        {
            bool flag;
            FileStream fileStream = File.OpenRead(sourcefilename);
            // The target FileStream has no variable of its own; it is released only through
            // gZipOutputStream.Close.
            GZipOutputStream gZipOutputStream = new GZipOutputStream(File.Open(zipfilename, FileMode.Create));
            try
            {
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, (int)fileStream.Length);
                gZipOutputStream.Write(buffer, 0, buffer.Length);
                flag = true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                flag = false;
            }
            fileStream.Close();
            // Close writes the gzip trailer into the target file after flag has already been set.
            gZipOutputStream.Close();
            return flag;
        }

        /// <summary>
        /// 解压GZIP文件
        /// </summary>
        /// <param name="zipfilename"></param>
        /// <param name="unzipfilename"></param>
        /// <returns></returns>
        public static bool UnGzipFile(string zipfilename, string unzipfilename)
        {
            bool flag;
            GZipInputStream gZipInputStream = new GZipInputStream(File.OpenRead(zipfilename));
            FileStream fileStream = File.Open(unzipfilename, FileMode.Create);
            try
            {
                int size = 2048;
                byte[] buffer = new byte[size];
                // size is both the read length and the loop guard; when Read returns 0 at the end
                // of the data, a zero-length Write follows and the loop ends.
                while (size > 0)
                {
                    size = gZipInputStream.Read(buffer, 0, size);
                    fileStream.Write(buffer, 0, size);
                }
                flag = true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                flag = false;
            }
            fileStream.Close();
            gZipInputStream.Close();
            return flag;
        }

        /// <summary>
        /// zip压缩文件
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string GZipFile(string param)
        {
            string result = string.Empty;
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(param);
            MemoryStream memoryStream = new MemoryStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(memoryStream);
            try
            {
                // A single archive entry named param holds the whole text; UnGzipFile(string)
                // reads only the first entry.
                zipOutputStream.PutNextEntry(new ZipEntry("param"));
                zipOutputStream.Write(buffer, 0, buffer.Length);
                // Finish writes the archive's central directory, so the bytes in memoryStream form
                // a complete zip.
                zipOutputStream.Finish();
                result = Convert.ToBase64String(memoryStream.ToArray());
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
            finally
            {
                memoryStream.Close();
            }
            return result;
        }

        /// <summary>
        /// zip解压缩文件
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string UnGzipFile(string param)
        {
            string result = string.Empty;
            // Invalid Base64 throws here, outside the try, rather than yielding an empty string.
            byte[] buffer = Convert.FromBase64String(param);
            MemoryStream memoryStream = new MemoryStream(buffer);
            ZipInputStream zipInputStream = new ZipInputStream(memoryStream);
            StreamReader streamReader = new StreamReader(zipInputStream, System.Text.Encoding.UTF8);
            try
            {
                // Moves the stream to the first entry's data, which the reader then decodes as
                // UTF-8.
                zipInputStream.GetNextEntry();
                result = streamReader.ReadToEnd();
            }
            catch(Exception)
            {
            }
            // Any failure while reading the entry leaves result empty.
            return result;
        }

        /// <summary>  
        /// Bzip2压缩  
        /// </summary>  
        public static string Compress(string param)
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(param);
            MemoryStream memoryStream = new MemoryStream();
            Stream bzip2OutputStream = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(memoryStream);
            try
            {
                bzip2OutputStream.Write(buffer, 0, buffer.Length);
            }
            finally
            {
                // Closing the BZip2 stream flushes its final block into memoryStream before the
                // array is taken.
                bzip2OutputStream.Close();
                memoryStream.Close();
            }
            // MemoryStream.ToArray still returns the written data after the stream is closed.
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>  
        /// Bzip2解压缩  
        /// </summary>
        /// <param name="data"></param>
        public static string DeCompress(byte[] data)
        {
            // Takes raw BZip2 bytes, not the Base64 string that Compress(string) returns, so
            // callers must decode the Base64 first.
            string result = string.Empty;
            MemoryStream memoryStream = new MemoryStream(data);
            Stream bzip2InputStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(memoryStream);
            StreamReader streamReader = new StreamReader(bzip2InputStream, System.Text.Encoding.UTF8);
            try
            {
                result = streamReader.ReadToEnd();
            }
            finally
            {
                bzip2InputStream.Close();
                memoryStream.Close();
            }
            return result;
        }

        /// <summary>
        /// string 压缩方法
        /// </summary>
        /// <param name="toCompress"></param>
        /// <returns></returns>
        public static string CompressStringToString(string toCompress)
        {
            if (!string.IsNullOrEmpty(toCompress))
            {
                byte[] bytesToCompress = System.Text.Encoding.UTF8.GetBytes(toCompress);
                using (var originalFileStream = new MemoryStream())
                {
                    // leaveOpen is true, so disposing the GZipStream flushes its trailer while
                    // originalFileStream stays usable.
                    using (var compressionStream = new System.IO.Compression.GZipStream(originalFileStream, System.IO.Compression.CompressionMode.Compress, true))
                    {
                        compressionStream.Write(bytesToCompress, 0, bytesToCompress.Length);
                    }
                    originalFileStream.Position = 0;
                    // Layout is four bytes holding the uncompressed UTF-8 length, followed by the
                    // gzip data; for example, "abc" gives 3 in the first four bytes, in
                    // BitConverter's machine byte order.
                    var compressedData = new byte[originalFileStream.Length + 4];
                    Buffer.BlockCopy(originalFileStream.ToArray(), 0, compressedData, 4, Convert.ToInt32(originalFileStream.Length));
                    Buffer.BlockCopy(BitConverter.GetBytes(bytesToCompress.Length), 0, compressedData, 0, 4);
                    return Convert.ToBase64String(compressedData);
                }
            }
            else
            {
                // Null and empty input both map to an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// string 解压缩方法
        /// </summary>
        /// <param name="toDecompress"></param>
        /// <returns></returns>
        public static string DecompressStringToString(string toDecompress)
        {
            if (!string.IsNullOrEmpty(toDecompress))
            {
                byte[] BytesToDecompress = Convert.FromBase64String(toDecompress);

                using (var originalFileStream = new MemoryStream())
                {
                    // Reads the four-byte length prefix written by CompressStringToString and
                    // sizes the output buffer from it.
                    var int32 = BitConverter.ToInt32(BytesToDecompress, 0);
                    // Copies only the gzip part after the prefix; the stream is then rewound so
                    // decompression reads from its start.
                    originalFileStream.Write(BytesToDecompress, 4, BytesToDecompress.Length - 4);

                    var By = new byte[int32];
                    originalFileStream.Position = 0;
                    using (var decompressionStream = new System.IO.Compression.GZipStream(originalFileStream, System.IO.Compression.CompressionMode.Decompress))
                    {
                        int read = 0, count;
                        while (read < By.Length && (count = decompressionStream.Read(By, read, By.Length - read)) > 0) read += count;
                        // The loop above fills By across several Read calls, because one call may
                        // return fewer bytes than requested; decoding uses the full declared
                        // length.
                        return System.Text.Encoding.UTF8.GetString(By);
                    }
                }
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion


        #region 可以解压(linux也解压成功) 推荐使用
        /// <summary>
        /// 解压缩(java 压缩方法）  推荐
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string J_Decompress(string param)
        {
            string result = string.Empty;
            byte[] buffer = Convert.FromBase64String(param);
            MemoryStream memoryStream = new MemoryStream(buffer);
            // InflaterInputStream expects zlib-wrapped deflate data, the format Y_compress
            // produces.
            Stream inflaterInputStream = new InflaterInputStream(memoryStream);
            StreamReader streamReader = new StreamReader(inflaterInputStream, System.Text.Encoding.Default);
            try
            {
                result = streamReader.ReadToEnd();
            }
            finally
            {
                inflaterInputStream.Close();
                memoryStream.Close();
            }
            return result;
        }

        /// <summary>
        /// 压缩(java 解压方法）  推荐 

        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string Y_compress(string param)
        {
            string result = string.Empty;
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(param);
            MemoryStream inMS = new MemoryStream();
            // DeflaterOutputStream writes a zlib header, the deflate data and a checksum into
            // inMS.
            DeflaterOutputStream deflaterOutputStream = new DeflaterOutputStream(inMS);
            try
            {
                deflaterOutputStream.Write(buffer, 0, buffer.Length);
                // Finish flushes the remaining compressed data before the buffer is copied out.
                deflaterOutputStream.Finish();
                byte[] data = inMS.ToArray();
                result = Convert.ToBase64String(data);
                // Returning here still runs the finally block, which closes both streams.
                return result;
            }
            finally
            {
                deflaterOutputStream.Close();
                inMS.Close();
            }
        }



        /// <summary>
        /// 压缩(java 解压方法）  推荐
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CompressString(string str)
        {
            string result = string.Empty;
            byte[] buffer = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
            // Calls the byte-array Compress, which produces gzip bytes that are then Base64
            // encoded.
            byte[] buffer2 = Compress(buffer);
            result = Convert.ToBase64String(buffer2);
            return result;
        }

        /// <summary>
        /// 解压缩(java 解压方法）  推荐
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecompressString(string str)
        {
            string result = string.Empty;
            byte[] buffer = Convert.FromBase64String(str);
            // Expects Base64 of gzip bytes, which is what CompressString returns.
            byte[] buffer2 = Decompress(buffer);
            result = System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer2);
            return result;
        }

        /// <summary>
        /// 压缩(java 解压方法）  推荐
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                System.IO.Compression.GZipStream compressedzipStream = new
                System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true);
                compressedzipStream.Write(data, 0, data.Length);
                compressedzipStream.Close();
                // The buffer is sized to the whole stream, and ms is rewound so the read copies
                // every compressed byte.
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (System.Exception ex)
            {
                // Rethrows as a plain Exception that carries only the original message, so callers
                // cannot catch by the original exception type.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 解压缩(java 解压方法）  推荐
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>  
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                System.IO.Compression.GZipStream compressedzipStream = new
                System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
                MemoryStream outBuffer = new MemoryStream();
                // Decompressed data is gathered in 4096-byte chunks until Read returns 0.
                byte[] block = new byte[4096];
                while (true)
                {
                    int bytesRead = compressedzipStream.Read(block, 0, block.Length);
                    if (bytesRead <= 0)
                        break;
                    else
                        outBuffer.Write(block, 0, bytesRead);
                }
                compressedzipStream.Close();
                ms.Close();
                outBuffer.Position = 0;
               
                // ToArray returns only the bytes written, not the stream's spare capacity.
                block = outBuffer.ToArray();
                outBuffer.Close();
                return block;
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion
        #region 可以java互操作 linux不稳定

          //压缩
        public static String yasuo(String compression)
        {
            //创建字节输出流对象
            MemoryStream bos = new MemoryStream();

            //创建压缩文件的输出流对象
            GZipOutputStream gzipOut = new GZipOutputStream(bos);
            //压缩
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(compression);
            gzipOut.Write(bytes, 0, bytes.Length);
            // Close writes the gzip trailer and also closes bos, whose ToArray still works
            // afterwards.
            gzipOut.Close();
            byte[] b = bos.ToArray();
            //配置base64格式的字符串
            string CompressionBase = Convert.ToBase64String(b);

            return CompressionBase;

        }


        //解压缩
        public static string jieya(String Uncompression)
        {
            //配置要解压的字节数组
            byte[] zipBytes = Convert.FromBase64String(Uncompression);

            //创建压缩文件的输入流对象
            GZipInputStream gzipIn = new GZipInputStream(new MemoryStream(zipBytes));

            //创建字节数组输出流对象
            MemoryStream bos = new MemoryStream();

            //解压缩gzipIn对象,到bos中
            int num;
            byte[] buffer = new byte[4096];
            // Reads 4096-byte chunks until Read returns 0 and copies only the count actually read
            // each time.
            while ((num = gzipIn.Read(buffer, 0, buffer.Length)) != 0)
            {
                bos.Write(buffer, 0, num);
            }
            byte[] b = bos.ToArray();

            //将新的byte字节数组配置成String字符串编码"UTF-8"
            String Uncompression2 = System.Text.Encoding.UTF8.GetString(b);
            return Uncompression2;
        }

        #endregion
    }
}
