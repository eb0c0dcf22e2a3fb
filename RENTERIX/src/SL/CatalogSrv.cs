/*
 * Loads catalog JSON files into memory and answers lookups and searches over them. GetCatalogM and
 * LoadAllCatalogs read files, wrap each one in a CatalogM and append it to a static list. Every
 * later id lookup, item search and info query reads that list, so catalogs must be loaded before
 * those calls find anything. The Revit units catalog is kept in its own static field, filled from
 * a given file, from the configured path or from a built-in list. Because this state is static,
 * all instances share whatever any one of them loaded.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Collections.Generic;
using TCADCATCOM.UI;
using RENTERIX.SL;
using RENTERIX.PL.Models;
using TCADCATCOM.SL;
using TCADCATCOM.PL.Models;
using Newtonsoft.Json;
using TCADCATCOM.DL.Models;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;

namespace RENTERIX.SL 
{
    public class CatalogSrv : ICatalogSrv
    {
        #region CLASS MODULE LEVEL VARIABLES ********************************
        /// <summary>
        /// Catalogs in load order. Nothing removes entries, so loading the same file twice appends
        /// a second copy, and id lookups then return the first copy.
        /// </summary>
        private static List<CatalogM> _catalogsM = new List<CatalogM>();
        /// <summary>
        /// Cached units catalog. LoadUnitsRvtCatalog and the configured-path branch of
        /// GetUnitsRvtCatalog overwrite it.
        /// </summary>
        private static UnitsRvtCatalogM unitsRvtCatalogM;
        /// <summary>
        /// Searched by GetCatalogById, and so by UpdateCatalogUnitDefinitions. It is separate from
        /// _catalogsM.
        /// </summary>
        private static List<Catalog> _catalogs = new List<Catalog>();
        #endregion ***********************************************************

        public CatalogM GetCatalogM(string fullPath)
        {
            if (File.Exists(fullPath))
            {
                LogSrv.App.INF(fullPath);

                // The path is set on the DTO before wrapping; GetCatalogInfoColl later reports
                // catalogsPath from the CatalogM as catalogPath.
                CatalogDTO catDto = JsonConvert.DeserializeObject<CatalogDTO>(File.ReadAllText(fullPath));
                catDto.catalogsPath = fullPath;

                CatalogM cpl = new CatalogM(catDto);

                _catalogsM.Add(cpl);
                return cpl;
            }
            else
            {
                // A missing file only logs a warning: the caller gets null and nothing is added to
                // the list.
                LogSrv.App.WRN("Can not find catalog file: " + fullPath);
            }
            return null;
        }


        public UnitsRvtCatalogM LoadUnitsRvtCatalog(string fileFullPass)
        {
            if (File.Exists(fileFullPass))
            {
                LogSrv.App.INF(fileFullPass);

                // Replaces the cached units catalog, so a later GetUnitsRvtCatalog returns it as
                // long as its data list is non-empty.
                unitsRvtCatalogM = new UnitsRvtCatalogM(JsonConvert.DeserializeObject<UnitsRvtCatalog>(File.ReadAllText(fileFullPass)));

                return unitsRvtCatalogM;
            }
            else
            {
                LogSrv.App.WRN("Can not find units catalog file: " + fileFullPass);
            }
            return null;
        }


        public UnitsRvtCatalogM GetUnitsRvtCatalog()
        {
            // A cached catalog is used only when its data list has at least one entry; an empty
            // list falls through to reloading.
            if(unitsRvtCatalogM is not null && unitsRvtCatalogM.data is not null && unitsRvtCatalogM.data.Count > 0)
            {
                return unitsRvtCatalogM;
            }

            string unitsCatalogFilePath = App.Instance.Configuration.Unit_Rvt_CatalogFilePath;

            // Unlike LoadUnitsRvtCatalog, this branch does not check that the file exists, so a
            // configured path to a missing file makes File.ReadAllText throw to the caller.
            if (!string.IsNullOrEmpty(unitsCatalogFilePath))
            {
                unitsRvtCatalogM = new UnitsRvtCatalogM(JsonConvert.DeserializeObject<UnitsRvtCatalog>(File.ReadAllText(unitsCatalogFilePath)));

                return unitsRvtCatalogM;
            }

            // With no configured path, six built-in length formats are used. This catalog is not
            // stored in the cached field, so each such call builds a new one.
            UnitsRvtCatalog catalog = new UnitsRvtCatalog
            {
                data = new List<UnitsRvtCatalogProperties>
            { new UnitsRvtCatalogProperties("mm", "Length", "  0.#", "", "## ##0.#"),
                new UnitsRvtCatalogProperties("m", "Length", " 0.###", "", "## ##0.###"),
                new UnitsRvtCatalogProperties("ft", "Length", "0.##'", "", "## ##0.##'"),
                new UnitsRvtCatalogProperties("'-\"", "Length", "0\' - 0 1/2\"", "", "0\' - 0\""),
                new UnitsRvtCatalogProperties("д'-\"", "Length", "0\' - 0 1/2\"", "", " 0\' - 0\""),
                new UnitsRvtCatalogProperties("cm", "Length", "0.#", "cm\"", "## ##0.#")
            }
            };

            return new UnitsRvtCatalogM(catalog);
        }


        public void LoadAllCatalogs(string dirPath)
        {
            string[] _catalogsPath;
            if (Directory.Exists(dirPath))
            {
                // GetFiles without a search option lists only the top level of the directory, so
                // catalogs in subfolders are not loaded.
                _catalogsPath = Directory.GetFiles(dirPath);
                foreach (string _catPath in _catalogsPath)
                {
                    // Each file with the shared catalog extension goes through GetCatalogM and is
                    // appended to the shared list; other files are only logged.
                    if (_catPath.EndsWith(TCADCATCOM.SL.Constants.str_CATALOGS_FILE_EXT))
                    {
                        GetCatalogM(Path.Combine(dirPath, _catPath));
                    }
                    else
                    {
                        LogSrv.App.INF("File " + _catPath + " is not catalog file. Only " + TCADCATCOM.SL.Constants.str_CATALOGS_FILE_EXT + " can be load from first level of definition catalogs directory!");
                    }
                }
            }
            else
            {
                LogSrv.App.ERR("Directory with catalogs does not exist: " + dirPath);
            }
        }


        public void UpdateCatalogUnitDefinitions(CatalogInfoM catalogInfoM)
        {
            // Copies the unit definition from the info record onto the Catalog that GetCatalogById
            // finds in _catalogs.
            Catalog catalog = GetCatalogById(catalogInfoM.catalogId);
            catalog.unitDefinition = catalogInfoM.catalogUnitDefinition;
        }

        public CatalogM GetFirstCatalogM()
        {
            if (_catalogsM.Count > 0)
            {
                // Returns the first catalog in load order; for LoadAllCatalogs this follows the
                // order in which GetFiles returned the files.
                return _catalogsM[0];
            }
            return null;
        }


        /// <summary>
        /// Returns the catalog with this id, or null when none has it.
        /// </summary>
        public Catalog GetCatalogById(string catalogId)
        {
            return _catalogs.Find(x => { return x.uid.Equals(catalogId); });
        }


        /// <summary>
        /// Returns the loaded catalog with this id, or null when none has it.
        /// </summary>
        public CatalogM GetCatalogMById(string catalogId)
        {
            return _catalogsM.Find(x => { return x.uid.Equals(catalogId); });
        }
        /// <summary>
        /// Starts with a holder wrapping the top-level items of the catalog with this id (none when
        /// it is not loaded); if no match is found, that holder is returned.
        /// </summary>
        public TreeItemM GetCatalogItemById(string _catId, string _itemId)
        {
            TreeItemM res = new TreeItemM
            {
                items = new ObservableCollection<TreeItemM>(GetCatalogMById(_catId)?.items ?? Enumerable.Empty<TreeItemM>())
            };
            // findTreeItemById replaces res when it finds a match, which is why res is passed by
            // ref; with no match the holder itself comes back.
            findTreeItemById(res.items, _itemId, ref res);
            return res;
        }


        private static void findTreeItemById(ObservableCollection<TreeItemM> _treeItemsColl, string _itemId, ref TreeItemM find)
        {
            // A level is checked before any of its children. If this level holds the id, its first
            // such item is taken and the children are not searched.
            var foundInCur = _treeItemsColl.Where(x =>
            {
                return
                    x.id.Equals(_itemId);
            });

            if (foundInCur.Any())
            {
                find = foundInCur.FirstOrDefault();
                return;
            }

            // Otherwise every child subtree is searched, and a later match overwrites an earlier
            // one. With the id under both sibling A and sibling B, the item from B is returned.
            foreach (TreeItemM item in _treeItemsColl)
            {
                if (item.items is not null && item.items.Count > 0)
                {
                    findTreeItemById(item.items, _itemId, ref find);
                }
            }
        }
        public List<CatalogInfoM> GetCatalogInfoColl()
        {
            List<CatalogInfoM> res = new List<CatalogInfoM>();

            foreach (var item in _catalogsM)
            {
                // Every entry gets a single space as its item-count text; no count is computed.
                string countItemsStr = " ";

                res.Add(new CatalogInfoM
                {
                    catalogId = item.uid,
                    catalogName = item.name,
                    catalogTotalCountItemsStr = countItemsStr,
                    catalogPath = item.catalogsPath,
                    catalogUnitDefinition = item.unitDefinition
                });
            }
            return res;
        }

        public List<TreeItemM> GetCatItemCollById(string _catId, string _itemId)
        {
            List<TreeItemM> res = new List<TreeItemM>();

            // Collects every catalog with this id, so duplicates from repeated loading are all
            // searched.
            var srcRes = _catalogsM.Where(x =>
            {
                return
                    x.uid.Equals(_catId);
            });

            if (!srcRes.Any())
            {
                return res;
            }

            foreach (var src in srcRes)
            {
                // An empty item id returns a copy of the top-level items of the first matching
                // catalog.
                if (string.IsNullOrEmpty(_itemId))
                {
                    return src.items.ToList();
                }

                // res is replaced by each match, so a match in a later catalog with the same id
                // overrides one in an earlier catalog. With no match at all, res stays the empty
                // list.
                findTreeItem(src.items, _itemId, ref res);


            }

            return res;
        }

        private static void findTreeItem(ObservableCollection<TreeItemM> _treeItemsColl, string _itemId, ref List<TreeItemM> foundColl)
        {
            // Unlike findTreeItemById, this keeps every item on the first level that holds the id,
            // not only the first one.
            var foundInCur = _treeItemsColl.Where(x =>
                x.id.Equals(_itemId));

            if (foundInCur.Any())
            {
                foundColl = foundInCur.ToList();
                return;
            }

            // As in findTreeItemById, subtrees searched later overwrite earlier results.
            foreach (TreeItemM item in _treeItemsColl)
            {
                if (item.items is not null && item.items.Count > 0)
                {
                    findTreeItem(item.items, _itemId, ref foundColl);
                }
            }
        }

        public CatalogM SearchTree(string _catId, string searchCriteria)
        {
            // The catalog must already be loaded; an unknown id leaves fdRes null.
            var fdRes = _catalogsM.Where(x => x.uid.Equals(_catId)).FirstOrDefault();

            string[] search_options = new string[3] { "Default", "Default", "Default" };
            // Criteria starting with @ are read as up to three semicolon-separated field filters,
            // and the free-text part is cleared. Otherwise all three filters stay Default.
            if (string.IsNullOrEmpty(searchCriteria) == false &&
                string.Equals(searchCriteria.Substring(0, 1), "@") == true)
            {
                // The pattern matches only non-empty runs between semicolons, so empty segments
                // are dropped and later values shift left. For example, @pump;;valve gives pump
                // for name, valve for note and Default for keyword. Parts after the third are
                // ignored.
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"([^;]+)");
                System.Text.RegularExpressions.MatchCollection mc = rx.Matches(searchCriteria.Substring(1, searchCriteria.Length - 1));
                int i = 0;
                foreach (System.Text.RegularExpressions.Match m in mc)
                {
                    if (i >= search_options.Length)
                    {
                        break;
                    }
                    search_options[i] = m.Value;
                    ++i;
                }
                searchCriteria = "";
            }
            return fdRes.SearchTree(
        searchCriteria,
        search_options[0],  // Name
        search_options[1],  // Note
        search_options[2]); // Keyword
        }
    }
}
