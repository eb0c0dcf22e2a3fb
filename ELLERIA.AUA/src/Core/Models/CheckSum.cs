namespace ELLERIA.AUA.Core.Models
{
    /// <summary>
    /// Checksums of a file as lower-case hex strings, compared by HashSrv.CompareFileCheckSum.
    /// </summary>
    public class CheckSum
    {
        public string MD5 { get; set; }
        public string SHA1 { get; set; }
    }
}
