namespace TCADCATCOM
{
    /// <summary>The add-in's host application, as the suite's catalog library knows it.</summary>
    public interface IHostApp
    {
    }
}
