using TCADCATCOM.DL.Models;

namespace TCADCATCOM.SL
{
    /// <summary>The catalog server: the catalog and its metadata; null when they can't be had.</summary>
    public interface IWebServiceSrv
    {
        Catalog GetCatalogData();

        CatalogInfo GetCatalogMetadata();
    }
}
