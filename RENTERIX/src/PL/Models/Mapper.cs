/*
 * Converts between the stored catalog models and the display models used by the catalog tree and
 * settings screens, in both directions. Loading starts from an active catalog or a catalog. Its
 * tree items are walked depth first, and each node resolves its units, materials, variants and
 * calculation rules against the catalog and the unit definitions passed down with it. File and
 * file-system tree data follow the same pattern but read units and materials from their own unit
 * catalog, and map to null without one. Loosely typed result objects are read through dynamic
 * member access, so their shape is checked only at run time.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System;
using TCADCATCOM.DL.Models;
using TCADCATCOM.DL.Models.CalcSettings;
using TCADCATCOM.PL.Models;
using TCADCATCOM.PL.Models.DebugM;
using Autodesk.Revit.DB;
using Units = TCADCATCOM.DL.Models.Units;

namespace RENTERIX.PL.Models
{
    public static partial class Mapper
    {


        /// <summary>
        /// Builds the display catalog. The catalog is passed along with its own tree items so every
        /// node can look up the catalog's units and material catalog, and the unit definitions are
        /// forwarded unchanged to the same mapping.
        /// </summary>
        public static CatalogM Map(this Catalog model, List<CatalogUnitDefinition> catalogUnitDefinitions)
        {

            return new CatalogM()
            {
             TreeItems = model.TreeItems.Map(model, catalogUnitDefinitions),
             CatalogId = model.CatalogId,
             CatalogName = model.CatalogName,
 
            };
        }

        /// <summary>
        /// Copies the stored settings into the settings display model field by field. Some fields
        /// change name on the way: AddedToLibraryActive becomes AddedToCatalougueActiv, and
        /// OnAddCreateTypeAndInstanceAndOpenDialog becomes OnAddCreateTypeInstanceAndOpen. The
        /// stored double-click fields are not read here; the display double-click flags come from
        /// the general create settings instead.
        /// </summary>
        public static AppSettingsM Map(this AppSettings model)
        {
            AppSettingsM appSettingsM = new AppSettingsM();
		 
			appSettingsM.DoubleClickOnParam =model.DoubleClickOnParam ;
			appSettingsM.OnDoubleClickCreateInstance =model.OnCreateInstance ;
			appSettingsM.OnDoubleClickCreateInstanceAndOpen =model.OnCreateInstanceAndSetParams ;
			appSettingsM.RightClickOnParam =model.RightClickOnParam ;
			// OnCreateInstance feeds both the double-click and the plain create setting, and
			// OnCreateInstanceAndSetParams feeds both open settings, so these pairs read the same
			// after loading.
			appSettingsM.OnCreateInstanceAndOpen =model.OnCreateInstance ;
			appSettingsM.OnCreateInstanceAndSetParams =model.OnCreateInstanceAndSetParams ;
			appSettingsM.AddedToCatalougueActiv =model.AddedToLibraryActive ;
			appSettingsM.OnAddCreateTypeInstance =model.OnAddCreateTypeInstance ;
			appSettingsM.OnAddCreateTypeInstanceAndOpen =model.OnAddCreateTypeAndInstanceAndOpenDialog ;
			appSettingsM.OnCreateInstanceWithoutParameters =model.OnCreateInstanceWithoutParameters;
			return appSettingsM;
        }

        /// <summary>
        /// Produces the stored settings from the display model, the reverse of the load mapping.
        /// The renamed fields go back under their stored names, and DoubleClickOnParam,
        /// RightClickOnParam and OnCreateInstanceWithoutParameters pass straight through.
        /// OnCreateInstanceAndOpen of the display model is not written to the stored settings.
        /// </summary>
        public static AppSettings Map(this AppSettingsM model)
        {
            AppSettings settings = new AppSettings();
			settings.DoubleClickOnParam =model.DoubleClickOnParam ;
			// The double-click settings are written from the general create settings, so on save
			// they take the same values as OnCreateInstance and OnCreateInstanceAndSetParams.
			settings.OnDoubleClickCreateInstance =model.OnCreateInstance ;
			settings.OnDoubleClickCreateInstanceAndOpen =model.OnCreateInstanceAndSetParams ;
			settings.RightClickOnParam =model.RightClickOnParam ;
			settings.OnCreateInstance =model.OnCreateInstance ;
			settings.OnCreateInstanceAndSetParams =model.OnCreateInstanceAndSetParams ;
			settings.AddedToLibraryActive =model.AddedToCatalougueActiv;
			settings.OnAddCreateTypeInstance =model.OnAddCreateTypeInstance ;
			settings.OnAddCreateTypeAndInstanceAndOpenDialog =model.OnAddCreateTypeInstanceAndOpen ;
			settings.OnCreateInstanceWithoutParameters = model.OnCreateInstanceWithoutParameters ;
			return settings;
        }

        /// <summary>
        /// Converts a list of TreeItem into a list of TreeItemM. 
        /// If a TreeItem has childrens, their are also converted.
        /// </summary>
        /// <returns>Collection of TreeItemM</returns>
        public static List<TreeItemM> Map(this List<TreeItem> treeItems, Catalog catalog, List<CatalogUnitDefinition> catalogUnitDefinitions)
        {
            // Items are gathered in an observable collection and then copied to a list, so the
            // returned list has only the top level; deeper items hang off ChildItems.
            ObservableCollection<TreeItemM> treeItemMs = new ObservableCollection<TreeItemM>();
            // The helper fills the collection in place and descends into children itself, so one
            // call maps the whole tree. An empty input list gives an empty result.
            modelToModelVM(treeItems, treeItemMs, catalog, catalogUnitDefinitions);
            return treeItemMs.ToList();
        }

        /// <summary>
        /// Walks one level of the stored tree and appends each mapped node to the target
        /// collection. On the first call the target is the top-level collection; on each recursive
        /// call it is a parent's ChildItems. Example: root A with children B and C, and grandchild
        /// D under B, gives a result of [A], with A.ChildItems [B, C] and B.ChildItems [D].
        /// Recursion depth equals tree depth.
        /// </summary>
        private static void modelToModelVM(List<TreeItem> treeItems, ObservableCollection<TreeItemM> treeItemMs, Catalog catalog, List<CatalogUnitDefinition> catalogUnitDefinitions)
        {
            // Nodes are mapped in stored order, so sibling order in the display matches the stored
            // list. A node whose ChildItems list is empty ends the descent on that branch.
            foreach (TreeItem item in treeItems)
            {
                TreeItemM treeItemM = new TreeItemM();
                // The mapped node arrives with an empty ChildItems collection, which the recursive
                // call below fills.
                treeItemM = item.Map(catalog, catalogUnitDefinitions);
                treeItemMs.Add(treeItemM);

                // Children are mapped after their parent is added, so the flat order follows the
                // tree depth first and each child lands in its parent's ChildItems.
                if (item.ChildItems.Count > 0) modelToModelVM(item.ChildItems, treeItemM.ChildItems, catalog, catalogUnitDefinitions);
            }
        }

        /// <summary>
        /// Converts a display node back into a stored node for saving. ChildItems is set to a new
        /// empty list, so the result holds only this node and its ParentId. IsExpanded goes through
        /// Convert.ToBoolean, so a null value becomes false. TCSettings is rebuilt from the display
        /// RuleCalcItems alone, so the materials, variants and identity shown on the node are not
        /// carried over by this mapping.
        /// </summary>
        public static TreeItem Map(this TreeItemM model)
        {
            return new TreeItem()
            {
                Children = model.Children,
                ChildItems = new List<TreeItem>(),
                Id = model.Id,
                IsBrowsable = model.IsBrowsable,
                IsDeleteSelectedCatalogItem = model.IsDeleteSelectedCatalogItem,
                IsExpanded = Convert.ToBoolean(model.IsExpanded),
                IsExpandedForEver = model.IsExpandedForEver,
                IsFilteredOut = model.IsFilteredOut,
                IsReadOnly = model.IsReadOnly,
                IsReadOnlyExcludeModifyTypeIdentity = model.IsReadOnlyExcludeModifyTypeIdentity,
                Name = model.Name,
                ParentId = model.ParentId,
                TCSettings = model.RuleCalcItems.Map(),
                Type = model.Type,
            };
        }

        /// <summary>
        /// Converts a display unit catalog to its stored form: Value becomes Id and DisplayName
        /// becomes Name. Units always ends up as a list, empty when the display model has none.
        /// Each unit is reduced by the UnitsM mapping to display name, id and symbol.
        /// </summary>
        public static UnitsCatalog Map(this UnitsCatalogM model)
        {
            UnitsCatalog tmpUnitsCatalog = new UnitsCatalog();
            tmpUnitsCatalog.Id = model.Value;
            tmpUnitsCatalog.Name = model.DisplayName;
            tmpUnitsCatalog.Units = new List<Units>();

            if (model.Units is not null)
            {
                foreach (UnitsM units in model.Units)
                {
                    tmpUnitsCatalog.Units.Add(units.Map());
                }
            }

            return tmpUnitsCatalog;
        }

        /// <summary>
        /// Maps file-system tree entries in order and leaves out any entry whose mapping returned
        /// null, which happens for entries without a unit catalog. Three entries with the middle
        /// one lacking a unit catalog give two results.
        /// </summary>
        public static List<TreeItemM> Map(this List<TreeFileSysData> obj)
        {
            List<TreeItemM> TreeFileSysDataCollection = new List<TreeItemM>();

            foreach (TreeFileSysData item in obj)
            {
                // Each entry carries its own unit catalog, so no catalog or unit definitions are
                // passed in here.
                TreeItemM mappedTreeFileSysData = item.Map();

                if(mappedTreeFileSysData is not null)  TreeFileSysDataCollection.Add(mappedTreeFileSysData);
            }

            return TreeFileSysDataCollection;
        }

        /// <summary>
        /// Builds the display node for one stored tree item; children are not mapped here but by
        /// the caller.
        /// </summary>
        public static TreeItemM Map(this TreeItem model, Catalog catalog, List<CatalogUnitDefinition> catalogUnitDefinitions)
        {
            // Expertise areas become id and name pairs; a missing list gives an empty collection
            // rather than null.
            var ExpertiseArea = model.TCSettings != null && model.TCSettings.ExpertiseArea != null ? model.TCSettings.ExpertiseArea.Select(ea => new KeyValuePair<string, string>(ea.Id, ea.Name)).ToList() : new List<KeyValuePair<string, string>>();
            // Component classes and manufacturers follow the same rule as expertise areas: a
            // missing settings object or list gives an empty list. This way the
            // ObservableCollection constructors below always receive a sequence.
            var ComponentClass = model.TCSettings != null && model.TCSettings.ComponentClass != null ? model.TCSettings.ComponentClass.Map() : new List<UnitsCatalogM>();
            var Manufacturer = model.TCSettings != null && model.TCSettings.Manufacturer != null ? model.TCSettings.Manufacturer.Map() : new List<UnitsCatalogM>();

            // When TCSettings is missing, the replace keys fall back to "", the three replace
            // flags to false and Project to null. Otherwise Project resolves against the unit
            // definitions rather than the catalog. ChildItems starts empty and is filled by
            // modelToModelVM when the node is reached through the list mapping.
            TreeItemM treeItemM = new TreeItemM()
            {
                Name = model.Name,
                Children = model.Children,
                ChildItems = new ObservableCollection<TreeItemM>(),
                Id = model.Id,
                IsBrowsable = model.IsBrowsable,
                IsExpanded = model.IsExpanded,
                IsFilteredOut = model.IsFilteredOut,
                IsReadOnly = model.IsReadOnly,
                ParentId = model.ParentId,
                RuleCalcItems = model.TCSettings.Map(),
                Type = model.Type,
                Project = model.TCSettings != null && model.TCSettings.Project != null ? model.TCSettings.Project.Map(catalogUnitDefinitions) : null,
                ReplaceGroupKey = model.TCSettings != null ?  model.TCSettings.ReplaceGroupKey : "",
                ReplaceFamilyWithKey = model.TCSettings != null ?  model.TCSettings.ReplaceFamilyWithKey : "",
                AutoReplaceFamilyByTypeNames = model.TCSettings != null ?  model.TCSettings.AutoReplaceFamilyByTypeNames : false,
                ReplaceFamilyWithKeepParam = model.TCSettings != null ?  model.TCSettings.ReplaceFamilyWithKeepParam : false,
                ReplaceFamilyWithExistingType = model.TCSettings != null ?  model.TCSettings.ReplaceFamilyWithExistingType : false,
                ExpertiseArea = new ObservableCollection<KeyValuePair<string,string>>(ExpertiseArea),
                ComponentClass =  new ObservableCollection<UnitsCatalogM>(ComponentClass),
                Manufacturer = new ObservableCollection<UnitsCatalogM>(Manufacturer),
            };
            // With units present, ModelSymbol is stored as a unit id and shown as that unit's
            // symbol; without units, the stored text is shown as is. A missing settings object or
            // symbol gives "".
            treeItemM.ModelSymbol = model.TCSettings == null || model.TCSettings.ModelSymbol == null ? "" : (catalog.Units is not null && catalog.Units.Count > 0) ? catalog.Units.FirstOrDefault(x => x.Id == model.TCSettings.ModelSymbol)?.Symbol : model.TCSettings.ModelSymbol;
            // The read-only flag is true only when settings exist and the stored flag is set. For
            // the symbol above, a stored id with no matching unit gives null rather than "",
            // because the lookup ends in ?.Symbol. For example, units u1 and u2 with a stored id
            // u3 give a null symbol.
            treeItemM.ModelSymbolReadOnly = model.TCSettings != null && model.TCSettings.ModelSymbolReadOnly ? model.TCSettings.ModelSymbolReadOnly : false; 

            treeItemM.ClassificationM = new ClassificationGroupM();
            // This reads TCSettings without a null check, as do the transparency, name and
            // calculation steps below, so a tree item reaching this point needs TCSettings set.
            treeItemM.ClassificationM =  model.TCSettings.Classification != null ? model.TCSettings.Classification.Map() : new ClassificationGroupM();

            treeItemM.IdentityM = new CatalogIdentityM();
            // Identity is left null when missing, unlike classification and functional system,
            // which fall back to empty groups. Code reading IdentityM therefore has to allow null.
            treeItemM.IdentityM = model.TCSettings != null && model.TCSettings.Identity != null ? model.TCSettings.Identity.Map() : null;

            // The functional system is resolved with both the unit definitions and the catalog. It
            // becomes an empty group when the settings or the system are missing.
            treeItemM.FunctionalSystemM = model.TCSettings != null && model.TCSettings.FunctionalSystem != null ? model.TCSettings.FunctionalSystem.Map(catalogUnitDefinitions, catalog) : new CatalogFunctionalSystemM();


              // The material catalog chosen is the one whose Materials contain the transparent
              // material id; with no id there is none.
              var transparentMaterial = catalog.MaterialCatalog != null && model.TCSettings.Transparent != null && model.TCSettings.Transparent.MaterialId != null ? catalog.MaterialCatalog
                                        .FirstOrDefault(x => x.Materials.Any(y => y.Id == model.TCSettings.Transparent.MaterialId)) : null;

            // Category and material are each wrapped in a one-element collection to fill the
            // selection lists; both stay empty when no material catalog is present.
            var MaterialGroup = catalog.MaterialCatalog != null && transparentMaterial != null ? new ObservableCollection<UnitsCatalogM> { new UnitsCatalogM { Value = transparentMaterial.MaterialCategoryId, DisplayName = transparentMaterial.MaterialCategoryName } } : new ObservableCollection<UnitsCatalogM>(); 
            // The material entry looks the id up again inside the matched catalog; both lookups
            // find it, because that catalog was chosen for containing the id. Example: catalog K1
            // holds m1 and m2, and catalog K2 holds m3. With MaterialId m3, the category list gets
            // K2's category id and name, and the material list gets m3's id and name.
            var Material = catalog.MaterialCatalog != null && transparentMaterial != null ? new ObservableCollection<UnitsCatalogM> { new UnitsCatalogM { Value = transparentMaterial.Materials.FirstOrDefault(x => x.Id == model.TCSettings.Transparent.MaterialId).Id, DisplayName = transparentMaterial.Materials.FirstOrDefault(x => x.Id == model.TCSettings.Transparent.MaterialId).MaterialName } } : new ObservableCollection<UnitsCatalogM>();

            // TransparentM holds exactly one MaterialM entry whether or not a material was found,
            // so the lists inside it may be empty but the entry itself exists. Its Parameter
            // carries the material path, or "" when missing. Its unit is converted against the
            // unit definitions, or is an empty unit when the path has none.
            treeItemM.TransparentM = new MassItemM(); 
            treeItemM.TransparentM.MaterialM = new ObservableCollection<UnitsCatalogM>();
            treeItemM.TransparentM.MaterialM.Add(new UnitsCatalogM
                                                    {
                                                        Units = Material, 
                                                        MaterialCategory = MaterialGroup,
                                                        Parameter = new UnitsM() 
                                                        {
                                                            Path = model.TCSettings.Transparent != null && model.TCSettings.Transparent.MaterialPath != null ? model.TCSettings.Transparent.MaterialPath.objId : "",
                                                            Unit = model.TCSettings.Transparent != null && model.TCSettings.Transparent.MaterialPath != null && model.TCSettings.Transparent.MaterialPath.unit != null ? unitsToUnitM(model.TCSettings.Transparent.MaterialPath.unit , catalogUnitDefinitions) : new UnitsRvtM(),
                                                         }
                                                    });               
            
			// Transparency uses the same fallbacks as the material parameter: Path "" and an empty
			// UnitsRvtM unless both the transparent settings and the transparency path exist. The
			// unit must also be present before it is converted.
			treeItemM.Transparency = new UnitsM()
										{
											Path = model.TCSettings.Transparent != null && model.TCSettings.Transparent.TransparencyPath != null ? model.TCSettings.Transparent.TransparencyPath.objId : "",
											Unit = model.TCSettings.Transparent != null && model.TCSettings.Transparent.TransparencyPath != null && model.TCSettings.Transparent.TransparencyPath.unit != null ? unitsToUnitM(model.TCSettings.Transparent.TransparencyPath.unit , catalogUnitDefinitions) : new UnitsRvtM()
										};     

            // VariantM is created even without variants, so after this mapping it is never null,
            // only possibly empty.
            treeItemM.VariantM = new ObservableCollection<VariantItemM>();

            if(model.TCSettings != null && model.TCSettings.Variants != null)
            {
                foreach (var vItem in model.TCSettings.Variants)
                {
                    VariantItemM itemM = new VariantItemM();

                    // Each variant resolves its own material the same way as the transparent
                    // material, using the variant's MaterialId.
                    var VariantMaterial = catalog.MaterialCatalog != null && model.TCSettings != null && vItem.MaterialId != null ? catalog.MaterialCatalog
                                        .FirstOrDefault(x => x.Materials.Any(y => y.Id == vItem.MaterialId)) : null;

                     // The category list for a variant holds one entry for the matched catalog, or
                     // none when the variant's material is not found. As with the transparent
                     // material, the material list below repeats the id lookup inside that same
                     // catalog, which succeeds for the same reason.
                     var MaterialGroupV = catalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                        {
                                            new UnitsCatalogM
                                            {
                                                Value = VariantMaterial.MaterialCategoryId,
                                                DisplayName = VariantMaterial.MaterialCategoryName
                                            }
                                        }
                                        : new ObservableCollection<UnitsCatalogM>(); 
                 
                    var MaterialV =  catalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                    {
                                        new UnitsCatalogM
                                        {
                                            Value = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).Id,
                                            DisplayName = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).MaterialName
                                        }
                                    } : new ObservableCollection<UnitsCatalogM>();

                    // Group, mass and manufacturer each become an empty object when missing, so
                    // later code sees no null in these fields. Group is resolved with the catalog
                    // as well as the unit definitions; mass uses only the definitions.
                    itemM.Id = vItem.Id;
                    itemM.DisplayName = vItem.DisplayName;
                    itemM.Group = vItem.Group != null ? vItem.Group.Map(catalogUnitDefinitions, catalog) : new CatalogFunctionalSystemM(); 
                    itemM.Mass = vItem.Mass != null ? vItem.Mass.Map(catalogUnitDefinitions) : new UnitsM();
                    itemM.Manufacturer = vItem.ManufacturerGroup != null ? vItem.ManufacturerGroup.Map() : new ObservableCollection<UnitsCatalogM>();
                    // Transparency is filled only when the variant has a material with a
                    // transparency path. Otherwise the variant gets a new UnitsM with nothing set,
                    // unlike the item-level transparency, whose path falls back to "".
                    itemM.Transparency = vItem.Material != null && vItem.Material.TransparencyPath != null ? new UnitsM()
                                                                                                            {
                                                                                                                Path = vItem.Material.TransparencyPath.objId,
                                                                                                                Unit = unitsToUnitM(vItem.Material.TransparencyPath.unit , catalogUnitDefinitions)
                                                                                                            } : new UnitsM();                                                                                            
                    itemM.MaterialM = new ObservableCollection<UnitsCatalogM>();
                    // Each variant gets exactly one MaterialM entry holding its category list, its
                    // material list and its material path parameter, mirroring TransparentM on the
                    // item.
                    itemM.MaterialM.Add(new UnitsCatalogM
                                                    {
                                                        Units = MaterialV,
                                                        MaterialCategory = MaterialGroupV,
                                                        Parameter = vItem.Material != null && vItem.Material.MaterialPath != null ? new UnitsM() 
                                                                                                                                {
                                                                                                                                    Path = vItem.Material.MaterialPath.objId,
                                                                                                                                    Unit = unitsToUnitM(vItem.Material.MaterialPath.unit , catalogUnitDefinitions)
                                                                                                                                } : new UnitsM(),
                                                    });  


                    
                    // Variants are added in their stored order, one display variant for each
                    // stored one.
                    treeItemM.VariantM.Add(itemM);
                }
            }

			treeItemM.Name = model.Name;
            
            // Each stored calculation element can expand into several display items, one per entry
            // in its Elements, all appended in order. For example, elements with 2 and 3 entries
            // give 5 items. The node's ParameterColl is passed so that parameter filters can be
            // matched by name.
            treeItemM.QuantityCalculation = new ObservableCollection<RuleCalcListItem>();
            if(model.TCSettings.QuantityCalculation is not null)
            {
                foreach (var item in model.TCSettings.QuantityCalculation)
                {
                    // Quantity rules are mapped with isQuantity true so filters and calculation
                    // rules are carried over; text rules below map without them.
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeItemM.ParameterColl, true))
                        treeItemM.QuantityCalculation.Add(ruleCalcListItem);
                }
            }

            // Text rules are mapped with isQuantity false, so each item gets only its source
            // element and an assembly code read from the element's parameter value.
            treeItemM.TextParamCalc = new ObservableCollection<RuleCalcListItem>();
            if(model.TCSettings.TextParamCalc is not null)
            {
                foreach (var item in model.TCSettings.TextParamCalc)
                {
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeItemM.ParameterColl))
                        treeItemM.TextParamCalc.Add(ruleCalcListItem);
                }
            }
            return treeItemM;
        }

        /// <summary>
        /// Finds the first definition whose Value equals the catalog's Parameter.Unit, or null when
        /// none matches. For a non-empty list, the catalog's Parameter must be set, because the
        /// predicate reads it for each definition.
        /// </summary>
        private static CatalogUnitDefinition getCatalogUnitDefinitionByUnitValue(this List<CatalogUnitDefinition> catalogUnitDefinitions, UnitsCatalog unitsCatalog)
        {
            return catalogUnitDefinitions.Where(x => x.Value == unitsCatalog.Parameter.Unit).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when UnitCatalog is missing; the list overload drops such entries, so they
        /// vanish from the displayed tree.
        /// </summary>
        public static TreeItemM Map(this TreeFileSysData obj)
        {
            // Every later step reads units, materials and unit definitions from the entry's unit
            // catalog, which is why entries without one stop here.
            if(obj.UnitCatalog is null) return null;
            // Project resolves against the entry's whole unit catalog. Component classes and
            // manufacturers keep only Value and DisplayName from each stored entry, and child
            // entries go through their own mapping.
            TreeItemM treeFileSysData = new TreeItemM()
            {
                Name = obj.Name,
			    Children = obj.Children,
			    ChildItems = obj.ChildItems != null ? obj.ChildItems.Map() : new ObservableCollection<TreeItemM>(),
			    Id = obj.Id,
				IsFilteredOut = obj.IsFilteredOut,
				IsBrowsable = obj.IsBrowsable,
				IsExpanded = obj.IsExpanded,
				IsReadOnly = obj.IsReadOnly,
				ParentId = obj.ParentId,
                RuleCalcItems = obj.RuleCalcItems.Map(),
                Type = obj.Type,
                Project = obj.Project != null ? obj.Project.Map(obj.UnitCatalog) : null,
                ReplaceGroupKey = obj.ReplaceGroupKey,
                ReplaceFamilyWithKey = obj.ReplaceFamilyWithKey,
                AutoReplaceFamilyByTypeNames = obj.AutoReplaceFamilyByTypeNames, 
                ReplaceFamilyWithKeepParam = obj.ReplaceFamilyWithKeepParam, 
                ReplaceFamilyWithExistingType = obj.ReplaceFamilyWithExistingType,
                ExpertiseArea = new ObservableCollection<KeyValuePair<string, string>>(obj.ExpertiseArea != null ? obj.ExpertiseArea.Select(ea => new KeyValuePair<string, string>(ea.Id, ea.Name)).ToList() : new List<KeyValuePair<string, string>>()),
                ComponentClass =  new ObservableCollection<UnitsCatalogM>(obj.ComponentClass != null ? obj.ComponentClass.Select(ea => new UnitsCatalogM { Value = ea.Value, DisplayName = ea.DisplayName }).ToList() : new List<UnitsCatalogM>()),
                Manufacturer = new ObservableCollection<UnitsCatalogM>(obj.Manufacturer != null ? obj.Manufacturer.Select(ea => new UnitsCatalogM { Value = ea.Value, DisplayName = ea.DisplayName }).ToList() : new List<UnitsCatalogM>()),
			};
  
            // Uses the same material search as for catalog tree items, but against the material
            // catalog held in the entry's own unit catalog.
            var transparentMaterial = obj.UnitCatalog.MaterialCatalog != null && obj.Transparent != null && obj.Transparent.MaterialId != null
                                        ? obj.UnitCatalog.MaterialCatalog.FirstOrDefault(x => x.Materials.Any(y => y.Id == obj.Transparent.MaterialId)) : null;

            var MaterialGroup = obj.UnitCatalog.MaterialCatalog != null && transparentMaterial != null ? new ObservableCollection<UnitsCatalogM> 
                                { new UnitsCatalogM 
                                { 
                                    Value = transparentMaterial.MaterialCategoryId, 
                                    DisplayName = transparentMaterial.MaterialCategoryName 
                                } } : new ObservableCollection<UnitsCatalogM>();
            
            var Material = obj.UnitCatalog.MaterialCatalog != null && transparentMaterial != null ? new ObservableCollection<UnitsCatalogM> { new UnitsCatalogM { Value = transparentMaterial.Materials.FirstOrDefault(x => x.Id == obj.Transparent.MaterialId).Id, DisplayName = transparentMaterial.Materials.FirstOrDefault(x => x.Id == obj.Transparent.MaterialId).MaterialName } } : new ObservableCollection<UnitsCatalogM>();

            treeFileSysData.TransparentM = new MassItemM(); 
            treeFileSysData.TransparentM.MaterialM = new ObservableCollection<UnitsCatalogM>();
            // Unlike the catalog tree item mapping, this entry has no Parameter set, so no
            // material path or unit is carried for the transparent material.
            treeFileSysData.TransparentM.MaterialM.Add(new UnitsCatalogM 
            {
                MaterialCategory = MaterialGroup, 
                Units = Material
            });                     

            // Transparency path and unit fall back to "" and an empty unit; otherwise the unit is
            // converted against the entry's own unit definitions.
            treeFileSysData.Transparency = new UnitsM()
                                            {
                                                Path = obj.Transparent != null  && obj.Transparent.TransparencyPath != null ? obj.Transparent.TransparencyPath.objId : "",
                                                Unit = obj.Transparent != null  && obj.Transparent.TransparencyPath != null 
                                                                                && obj.Transparent.TransparencyPath.unit != null 
                                                                                ? unitsToUnitM(obj.Transparent.TransparencyPath.unit , obj.UnitCatalog.CatalogUnitDefinitions) 
                                                                                : new UnitsRvtM()
                                            };

            treeFileSysData.VariantM = new ObservableCollection<VariantItemM>();

            // Variants are mapped only for a non-empty list; otherwise VariantM stays an empty
            // collection.
            if(obj.Variants is not null && obj.Variants.Count > 0 )
            {
                foreach (var vItem in obj.Variants)
                {
                    VariantItemM itemM = new VariantItemM();

                    // A variant's material is resolved from its own material id; without one the
                    // variant gets no material entry.
                    var VariantMaterial = obj.UnitCatalog.MaterialCatalog != null && vItem.MaterialId != null ? obj.UnitCatalog.MaterialCatalog
                                        .FirstOrDefault(x => x.Materials.Any(y => y.Id == vItem.MaterialId)) : null;

                     var MaterialGroupV = obj.UnitCatalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                        {
                                            new UnitsCatalogM
                                            {
                                                Value = VariantMaterial.MaterialCategoryId,
                                                DisplayName = VariantMaterial.MaterialCategoryName
                                            }
                                        }
                                        : new ObservableCollection<UnitsCatalogM>(); 
                 
                    var MaterialV =  obj.UnitCatalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                    {
                                        new UnitsCatalogM
                                        {
                                            Value = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).Id,
                                            DisplayName = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).MaterialName
                                        }
                                    } : new ObservableCollection<UnitsCatalogM>();

                    // The variant's id and name are copied unchanged, and the remaining fields
                    // fall back to empty objects when the stored value is missing, as in the
                    // catalog tree item mapping.
                    itemM.Id = vItem.Id;
                    itemM.DisplayName = vItem.DisplayName;
                    // Mass and group resolve against the entry's unit catalog, which also serves
                    // as the catalog passed to the group mapping.
                    itemM.Mass = vItem.Mass != null ? vItem.Mass.Map(obj.UnitCatalog.CatalogUnitDefinitions) : new UnitsM();
                    itemM.Group = vItem.Group != null ? vItem.Group.Map(obj.UnitCatalog.CatalogUnitDefinitions, obj.UnitCatalog) : new CatalogFunctionalSystemM();
                    itemM.Manufacturer = vItem.ManufacturerGroup != null ? vItem.ManufacturerGroup.Map() : new ObservableCollection<UnitsCatalogM>();
                    itemM.Transparency = vItem.Material != null && vItem.Material.TransparencyPath != null ? new UnitsM()
                                                                                                            {
                                                                                                                Path = vItem.Material.TransparencyPath.objId,
                                                                                                                Unit = unitsToUnitM(vItem.Material.TransparencyPath.unit , obj.UnitCatalog.CatalogUnitDefinitions)
                                                                                                            } : new UnitsM();                                                                                            
                    itemM.MaterialM = new ObservableCollection<UnitsCatalogM>();
                    itemM.MaterialM.Add(new UnitsCatalogM
                                                    {
                                                        Units = MaterialV,
                                                        MaterialCategory = MaterialGroupV,
                                                        Parameter = vItem.Material != null && vItem.Material.MaterialPath != null ? new UnitsM() 
                                                                                                                                {
                                                                                                                                    Path = vItem.Material.MaterialPath.objId,
                                                                                                                                    Unit = unitsToUnitM(vItem.Material.MaterialPath.unit , obj.UnitCatalog.CatalogUnitDefinitions)
                                                                                                                                } : new UnitsM(),
                                                    });  


                    
                    treeFileSysData.VariantM.Add(itemM);
                } 
            }


            // ClassificationM is assigned only when a classification is stored; otherwise it keeps
            // whatever value a new TreeItemM starts with.
            if (obj.Classification != null)
            {
                treeFileSysData.ClassificationM = new ClassificationGroupM();
                treeFileSysData.ClassificationM = obj.Classification.Map();
            }

			// IdentityM ends up null when no identity is stored, because the empty identity
			// created first is replaced either way.
			treeFileSysData.IdentityM = new CatalogIdentityM();
            treeFileSysData.IdentityM = obj.Identity != null ? obj.Identity.Map() : null;

            // Functional system is mapped only with a unit catalog, and the method has already
            // returned when UnitCatalog is null.
            if (obj.UnitCatalog != null) treeFileSysData.FunctionalSystemM = obj.FunctionalSystem != null ? obj.FunctionalSystem.Map(obj.UnitCatalog.CatalogUnitDefinitions, obj.UnitCatalog) : new CatalogFunctionalSystemM();

            treeFileSysData.QuantityCalculation = new ObservableCollection<RuleCalcListItem>();

            if(obj.QuantityCalculation != null)
            {
                foreach (var item in obj.QuantityCalculation)
                {
                    // ModelSymbol is set inside the quantity loop, so it is resolved only when the
                    // item has at least one quantity rule.
                    treeFileSysData.ModelSymbol = (obj.UnitCatalog.Units is not null && obj.UnitCatalog.Units.Count > 0) ? obj.UnitCatalog.Units.FirstOrDefault(x => x.Id == obj.ModelSymbol)?.Symbol : obj.ModelSymbol;
                    // The read-only flag, like the symbol, is written once per quantity rule with
                    // the same value each time. One rule or many therefore give the same result.
                    treeFileSysData.ModelSymbolReadOnly = obj.ModelSymbolReadOnly;
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeFileSysData.ParameterColl, true))
                        treeFileSysData.QuantityCalculation.Add(ruleCalcListItem);
                }
            }

            // Text rules are collected after quantity rules. They use the same per-element
            // expansion but carry no filters or calculation rules.
            treeFileSysData.TextParamCalc = new ObservableCollection<RuleCalcListItem>();
            if(obj.TextParamCalc != null)
            {
                foreach (var item in obj.TextParamCalc)
                {
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeFileSysData.ParameterColl))
                        treeFileSysData.TextParamCalc.Add(ruleCalcListItem);
                }
            }
            return treeFileSysData;
        }

        /// <summary>
        /// Maps a Revit unit catalog. A missing unit list gives an empty collection, and units keep
        /// their stored order.
        /// </summary>
        public static UnitsRvtCatalogM Map(this UnitsRvtCatalog model)
        {
            UnitsRvtCatalogM unitsRvtCatalogM = new UnitsRvtCatalogM()
            {
                UnitsRvt = new ObservableCollection<UnitsRvtM>()
            };

            if (model.UnitsRvt is not null)
            {
                foreach (UnitsRvt unitsRvt in model.UnitsRvt)
                {
                    unitsRvtCatalogM.UnitsRvt.Add(unitsRvt.Map());
                }
            }

            return unitsRvtCatalogM;
        }

        /// <summary>
        /// Copies the Revit unit name and path and maps each calculation unit in order. A missing
        /// list of calculation units gives an empty collection, never null.
        /// </summary>
        public static UnitsRvtM Map(this UnitsRvt model)
        {
            UnitsRvtM unitsRvtM = new UnitsRvtM()
            {
                RvtUnit = model.RvtUnit,
                Path = model.Path,
                CalculateUnits = new ObservableCollection<CalculationUnitM>()
            };

            if (model.CalculationUnits is not null)
            {
                foreach (CalculationUnit calculationUnit in model.CalculationUnits)
                {
                    unitsRvtM.CalculateUnits.Add(calculationUnit.Map());
                }
            }

            return unitsRvtM;
        }

        /// <summary>
        /// Plain copy of name, operation name and value.
        /// </summary>
        public static CalculationUnitM Map(this CalculationUnit model)
        {
            return new CalculationUnitM()
            {
                Name = model.Name,
                OperationName = model.OperationName,
                Value = model.Value
            };
        }

        /// <summary>
        /// Directory nodes carry only tree structure and flags. Expertise, component class and
        /// manufacturer start as empty collections, and no materials, variants, project or
        /// calculation lists are set. Unlike file entries, a directory needs no unit catalog and
        /// never maps to null.
        /// </summary>
        public static TreeItemM Map(this TreeDirectoryData obj)
        {
            TreeItemM treeDirectoryData = new TreeItemM()
            {
                Name = obj.Name,
				Children = obj.Children,
				ChildItems = obj.ChildItems != null ? obj.ChildItems.Map() : new ObservableCollection<TreeItemM>(),
				ExpertiseArea = new ObservableCollection<KeyValuePair<string, string>>(),
                ComponentClass = new ObservableCollection<UnitsCatalogM>(),
                Manufacturer = new ObservableCollection<UnitsCatalogM>(),
				Id = obj.Id,
				IsFilteredOut = obj.IsFilteredOut,
				IsBrowsable = obj.IsBrowsable,
				IsExpanded = obj.IsExpanded,
				IsReadOnly = obj.IsReadOnly,
				ParentId = obj.ParentId,
				RuleCalcItems = obj.RuleCalcItems.Map(),
				Type = obj.Type,
			};

			treeDirectoryData.Name = obj.Name;

            return treeDirectoryData;
        }

        /// <summary>
        /// Maps the active catalog, handing its own unit definitions to the catalog mapping. The
        /// definitions are turned into an observable collection, or an empty one when missing, and
        /// a missing catalog stays null.
        /// </summary>
        public static ActiveCatalogM Map(this ActiveCatalog model)
        {
            return new ActiveCatalogM()
            {
                CatalogId = model.CatalogId,
                Catalog = model.Catalog != null ? model.Catalog.Map(model.CatalogUnitDefinitions) : null,
                IsActive = model.IsActive,
                CatalogUnitDefinitions = model.CatalogUnitDefinitions != null ? model.CatalogUnitDefinitions.ToObservableCollection() : new ObservableCollection<CatalogUnitDefinition>()
            };
        }

        /// <summary>
        /// Converts in the reverse direction for saving. The display catalog is converted with the
        /// display unit definitions, and those definitions become a list, empty when missing.
        /// </summary>
        public static ActiveCatalog Map(this ActiveCatalogM model)
        {
            return new ActiveCatalog()
            {
                CatalogId = model.CatalogId,
                Catalog = model.Catalog != null ? model.Catalog.Map(model.CatalogUnitDefinitions) : null,
                IsActive = model.IsActive,
                CatalogUnitDefinitions = model.CatalogUnitDefinitions != null ? model.CatalogUnitDefinitions.ToList() : new List<CatalogUnitDefinition>()
            };
        }

        /// <summary>
        /// Flat copy of the catalog's descriptive fields; nothing is looked up or converted.
        /// </summary>
        public static CatalogInfoM Map(this CatalogInfo model)
        {
            return new CatalogInfoM()
            {
                CatalogId = model.CatalogId,
                CatalogPath = model.CatalogPath,
                IsActive = model.IsActive,
                CreatedBy = model.CreatedBy,
                CreatedOn = model.CreatedOn,
                RevisionCreatedOn = model.RevisionCreatedOn,
                Version = model.Version,
                CatalogName = model.CatalogName
            };
        }

        /// <summary>
        /// Only display name, id and symbol are written back. The Value and SortOrder that the load
        /// mapping sets on UnitsM are not stored by this mapping.
        /// </summary>
        public static Units Map(this UnitsM model)
        {
            return new Units()
            {
                DisplayName = model.DisplayName,
                Id = model.Id,
                Symbol = model.Symbol
            };
        }

        /// <summary>
        /// Converts each display unit catalog with the UnitsCatalogM mapping, keeping order. A null
        /// collection gives an empty list.
        /// </summary>
        public static List<UnitsCatalog> Map(this ObservableCollection<UnitsCatalogM> model)
        {
            List<UnitsCatalog> retList = new List<UnitsCatalog>();

            if (model is not null)
            {
                foreach (UnitsCatalogM unitsM in model)
                {
                    retList.Add(unitsM.Map());
                }
            }

            return retList;
        }

        /// <summary>
        /// Given catalog will be overwrite by new catalog
        /// it won't replace the catalogId
        /// </summary>
        public static Catalog OverwriteCatalog(this Catalog newCat, Catalog existingCat)
        {
            // Copies the id and name from the existing catalog onto the new one and returns the
            // new catalog, so the new content replaces the old under the same identity.
            newCat.CatalogId = existingCat.CatalogId;
            newCat.CatalogName = existingCat.CatalogName;
            // newCat is changed in place, so the returned object and the caller's newCat are the
            // same instance. existingCat is left unchanged.
            return newCat;
        }

        /// <summary>
        /// SortOrder comes from the first definition whose Value equals the unit's Value, so each
        /// unit needs a matching definition for the read to succeed. Example: with definitions
        /// length (SortOrder 1) and area (SortOrder 2), a unit whose Value is area gets SortOrder
        /// 2.
        /// </summary>
        public static UnitsM Map(this Units model,List<CatalogUnitDefinition> _catalogUnitDefinitions)
        {
            return new UnitsM()
            {
                SortOrder =  _catalogUnitDefinitions.FirstOrDefault(x => x.Value == model.Value).SortOrder,
                DisplayName = model.DisplayName,
                Id = model.Id,
                Symbol = model.Symbol, 
                Value = model.Value
            };
        }

        /// <summary>
        /// Builds one display unit catalog for each stored one, in order; a null list gives an
        /// empty collection. Each stored catalog must have its Units list and its Parameter set,
        /// because both are read without a check.
        /// </summary>
        public static ObservableCollection<UnitsCatalogM> Map(this List<UnitsCatalog> model, List<CatalogUnitDefinition> _catalogUnitDefinitions )
        {
            ObservableCollection<UnitsCatalogM> unitsCatalogs = new ObservableCollection<UnitsCatalogM>();

            if (model is not null)
            {
                foreach (UnitsCatalog unitsCatalog in model)
                {
                    // Display name and value come from the stored name and id. The update flag is
                    // copied to both the catalog and its parameter below.
                    UnitsCatalogM currUnitcatalog = new UnitsCatalogM();

                    currUnitcatalog.DisplayName = unitsCatalog.Name;
                    currUnitcatalog.Value = unitsCatalog.Id;
                    currUnitcatalog.IsUpdateValid = unitsCatalog.IsUpdateValid;
                    currUnitcatalog.Units = new ObservableCollection<UnitsM>();
					// Null units are dropped before mapping, so the display list can be shorter
					// than the stored one.
					currUnitcatalog.Units.AddRange(unitsCatalog.Units.Where(unit => unit is not null).Map(_catalogUnitDefinitions));

					// The parameter mirrors the catalog's id, name and update flag and takes its
					// path from the stored parameter. A Revit unit is resolved only when RvtUnit
					// is set. In that case the definition matching Parameter.Unit is found first,
					// then its MappingValue definitions are searched for RvtUnit, so a matching
					// definition is required. Otherwise Unit is an empty UnitsRvtM.
					currUnitcatalog.Parameter = new UnitsM()
										{
											Unit = unitsCatalog.RvtUnit != null ? getUnitRvtTypeByUnitVal(unitsCatalog.RvtUnit , _catalogUnitDefinitions.getCatalogUnitDefinitionByUnitValue(unitsCatalog).MappingValue) : new UnitsRvtM(),
											Path  = unitsCatalog.Parameter.Path,
                                            Id = unitsCatalog.Id,
                                            Value = unitsCatalog.Id,
                                            IsUpdateValid = unitsCatalog.IsUpdateValid,
                                            DisplayName = unitsCatalog.Name
										};

                    // Starts empty on every load; category names are not stored in this form.
                    currUnitcatalog.RevitParameterUnitCategory = new ObservableCollection<string>();

                    unitsCatalogs.Add(currUnitcatalog);
                }
            }

            return unitsCatalogs;
        }

        /// <summary>
        /// Finds the definition whose Value equals unitValue, then searches every Revit unit across
        /// all its Revit unit catalogs for one whose RvtUnit is the same value. The same string is
        /// compared on both levels. When the definition exists, one of its Revit units must carry
        /// that value for the final mapping to run.
        /// </summary>
        private static UnitsRvtM getUnitRvtTypeByUnitVal(string unitValue, List<CatalogUnitDefinition> _catalogUnitDefinitions)
        {
            CatalogUnitDefinition catUnitDef = _catalogUnitDefinitions.Where(x => x.Value == unitValue).FirstOrDefault();

            // The unit is mapped to the catalog form and back, so the result is a new display
            // object rather than the stored one.
            if(catUnitDef != null) return catUnitDef.UnitsCatalogRevit.SelectMany(x => x.UnitsRvt).Where(x => x.RvtUnit == unitValue).FirstOrDefault().Map().Map();

            return new UnitsRvtM();
        }

        /// <summary>
        /// Returns the first calculation unit of the given Revit unit whose Value equals unitValue,
        /// or null when none matches. Only unitsRvtM is searched.
        /// </summary>
        private static CalculationUnitM getCalculateRvtUnitById(string unitValue, UnitsRvtM unitsRvtM, List<CatalogUnitDefinition> _catalogUnitDefinitions)
        {
            return unitsRvtM.CalculateUnits.Where(x => x.Value == unitValue).FirstOrDefault();
        }
        /// <summary>
        /// A null selection gives an empty collection. Otherwise each selected tree item is mapped
        /// in order, and SelectedTreeViewItems must be set.
        /// </summary>
        public static ObservableCollection<SelectedTreeViewItemM> Map(this SelectedCatalogTreeViewItem model)
        {
            ObservableCollection<SelectedTreeViewItemM> selectedTreeViewItems = new ObservableCollection<SelectedTreeViewItemM>();

            if (model is not null)
            {
                foreach (SelectedTreeViewItem selectedTreeViewItem in model.SelectedTreeViewItems)
                {
                    selectedTreeViewItems.Add(selectedTreeViewItem.Map());
                }
            }

            return selectedTreeViewItems;
        }

        public static SelectedTreeViewItemM Map(this SelectedTreeViewItem model)
        {
            return new SelectedTreeViewItemM()
            {
                Id = model.Id,
                Value = model.Value
            };
        }

        /// <summary>
        /// Returns null when UnitCatalog is missing; otherwise mirrors the file-system mapping,
        /// with model symbol and mass set only when a classification is present.
        /// </summary>
        public static TreeItemM Map(this TreeFileData obj)
        {
            if(obj.UnitCatalog is null) return null;


            TreeItemM treeFileSysData = new TreeItemM()
            {
                Name = obj.Name,
                Children = obj.Children,
                ChildItems = obj.ChildItems != null ? obj.ChildItems.Map() : new ObservableCollection<TreeItemM>(),
                Id = obj.Id,
                IsFilteredOut = obj.IsFilteredOut,
                IsBrowsable = obj.IsBrowsable,
                IsExpanded = obj.IsExpanded,
                IsReadOnly = obj.IsReadOnly,
                ParentId = obj.ParentId,
                RuleCalcItems = obj.RuleCalcItems.Map(),
                Type = obj.Type,
                Project = obj.Project != null ? obj.Project.Map(obj.UnitCatalog) : null,
                ReplaceGroupKey = obj.ReplaceGroupKey,
                ReplaceFamilyWithKey = obj.ReplaceFamilyWithKey,
                AutoReplaceFamilyByTypeNames = obj.AutoReplaceFamilyByTypeNames,
                ReplaceFamilyWithKeepParam = obj.ReplaceFamilyWithKeepParam,
                ReplaceFamilyWithExistingType = obj.ReplaceFamilyWithExistingType,
                ExpertiseArea = new ObservableCollection<KeyValuePair<string, string>>(obj.ExpertiseArea != null ? obj.ExpertiseArea.Select(ea => new KeyValuePair<string, string>(ea.Id, ea.Name)).ToList() : new List<KeyValuePair<string, string>>()),
                ComponentClass = new ObservableCollection<UnitsCatalogM>(obj.ComponentClass != null ? obj.ComponentClass.Select(ea => new UnitsCatalogM { Value = ea.Value, DisplayName = ea.DisplayName }).ToList() : new List<UnitsCatalogM>()),
                Manufacturer = new ObservableCollection<UnitsCatalogM>(obj.Manufacturer != null ? obj.Manufacturer.Select(ea => new UnitsCatalogM { Value = ea.Value, DisplayName = ea.DisplayName }).ToList() : new List<UnitsCatalogM>()),
            };


            // The transparent material is searched in the unit catalog's material catalog exactly
            // as for file-system entries, and the material list repeats the id lookup inside the
            // matched catalog.
            var transparentMaterial = obj.UnitCatalog.MaterialCatalog != null && obj.Transparent != null && obj.Transparent.MaterialId != null
                                        ? obj.UnitCatalog.MaterialCatalog.FirstOrDefault(x => x.Materials.Any(y => y.Id == obj.Transparent.MaterialId)) : null;

            var MaterialGroup = obj.UnitCatalog.MaterialCatalog != null && transparentMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                { new UnitsCatalogM

                                {
                                    Value = transparentMaterial.MaterialCategoryId,
                                    DisplayName = transparentMaterial.MaterialCategoryName
                                } } : new ObservableCollection<UnitsCatalogM>();

            var Material = obj.UnitCatalog.MaterialCatalog != null && transparentMaterial != null
                           ? new ObservableCollection<UnitsCatalogM> { new UnitsCatalogM
                           { Value = transparentMaterial.Materials.FirstOrDefault(x => x.Id == obj.Transparent.MaterialId).Id, DisplayName = transparentMaterial.Materials.FirstOrDefault(x => x.Id == obj.Transparent.MaterialId).MaterialName } }
                           : new ObservableCollection<UnitsCatalogM>();

            treeFileSysData.TransparentM = new MassItemM();
            treeFileSysData.TransparentM.MaterialM = new ObservableCollection<UnitsCatalogM>();
            // As in the file-system mapping, the single transparent material entry carries lists
            // only, with no Parameter.
            treeFileSysData.TransparentM.MaterialM.Add(new UnitsCatalogM
            {
                MaterialCategory = MaterialGroup,
                Units = Material


            });

            treeFileSysData.Transparency = new UnitsM()
            {
                Path = obj.Transparent != null && obj.Transparent.TransparencyPath != null ? obj.Transparent.TransparencyPath.objId : "",
                Unit = obj.Transparent != null && obj.Transparent.TransparencyPath != null
                                               && obj.Transparent.TransparencyPath.unit != null
                                                ? unitsToUnitM(obj.Transparent.TransparencyPath.unit, obj.UnitCatalog.CatalogUnitDefinitions)
                                                : new UnitsRvtM()
            };

            treeFileSysData.VariantM = new ObservableCollection<VariantItemM>();

            if (obj.Variants is not null && obj.Variants.Count > 0)
            {
                foreach (var vItem in obj.Variants)
                {
                    VariantItemM itemM = new VariantItemM();

                    var VariantMaterial = obj.UnitCatalog.MaterialCatalog != null && vItem.MaterialId != null ? obj.UnitCatalog.MaterialCatalog
                                        .FirstOrDefault(x => x.Materials.Any(y => y.Id == vItem.MaterialId)) : null;

                    var MaterialGroupV = obj.UnitCatalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                        {
                                            new UnitsCatalogM
                                            {
                                                Value = VariantMaterial.MaterialCategoryId,
                                                DisplayName = VariantMaterial.MaterialCategoryName
                                            }
                                        }
                                        : new ObservableCollection<UnitsCatalogM>();

                    var MaterialV = obj.UnitCatalog.MaterialCatalog != null && VariantMaterial != null ? new ObservableCollection<UnitsCatalogM>
                                    {
                                        new UnitsCatalogM
                                        {
                                            Value = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).Id,
                                            DisplayName = VariantMaterial.Materials.FirstOrDefault(x => x.Id == vItem.MaterialId).MaterialName
                                        }
                                    } : new ObservableCollection<UnitsCatalogM>();

                    itemM.Id = vItem.Id;
                    itemM.DisplayName = vItem.DisplayName;
                    itemM.Mass = vItem.Mass != null ? vItem.Mass.Map(obj.UnitCatalog.CatalogUnitDefinitions) : new UnitsM();
                    itemM.Group = vItem.Group != null ? vItem.Group.Map(obj.UnitCatalog.CatalogUnitDefinitions, obj.UnitCatalog) : new CatalogFunctionalSystemM();
                    itemM.Manufacturer = vItem.ManufacturerGroup != null ? vItem.ManufacturerGroup.Map() : new ObservableCollection<UnitsCatalogM>();
                    itemM.Transparency = vItem.Material != null && vItem.Material.TransparencyPath != null ? new UnitsM()
                    {
                        Path = vItem.Material.TransparencyPath.objId,
                        Unit = unitsToUnitM(vItem.Material.TransparencyPath.unit, obj.UnitCatalog.CatalogUnitDefinitions)
                    } : new UnitsM();
                    itemM.MaterialM = new ObservableCollection<UnitsCatalogM>();
                    itemM.MaterialM.Add(new UnitsCatalogM
                    {
                        Units = MaterialV,
                        MaterialCategory = MaterialGroupV,
                        Parameter = vItem.Material != null && vItem.Material.MaterialPath != null ? new UnitsM()
                        {
                            Path = vItem.Material.MaterialPath.objId,
                            Unit = unitsToUnitM(vItem.Material.MaterialPath.unit, obj.UnitCatalog.CatalogUnitDefinitions)
                        } : new UnitsM(),
                    });



                    treeFileSysData.VariantM.Add(itemM);
                }
            }

            if (obj.Classification != null)
            {
                treeFileSysData.ClassificationM = new ClassificationGroupM();
                // Symbol, read-only flag and mass are set only inside the classification branch,
                // so items without a classification keep the defaults.
                treeFileSysData.ModelSymbol = (obj.UnitCatalog.Units is not null && obj.UnitCatalog.Units.Count > 0) ? obj.UnitCatalog.Units.FirstOrDefault(x => x.Id == obj.ModelSymbol)?.Symbol : obj.ModelSymbol;
                treeFileSysData.ModelSymbolReadOnly = obj.ModelSymbolReadOnly;
                // Mass is mapped with the unit catalog's definitions and becomes an empty UnitsM
                // when none is stored. This is the only tree mapping in this class that sets Mass
                // on the node.
                treeFileSysData.Mass = (obj.Mass == null) ? new UnitsM() : obj.Mass.Map(obj.UnitCatalog.CatalogUnitDefinitions);
                treeFileSysData.ClassificationM = obj.Classification.Map();
                

            }

            treeFileSysData.IdentityM = new CatalogIdentityM();
            // IdentityM is null when no identity is stored.
            treeFileSysData.IdentityM = obj.Identity != null ? obj.Identity.Map() : null;

            // This call passes only the unit definitions, unlike the other mappings, which also
            // pass the catalog.
            treeFileSysData.FunctionalSystemM = obj.FunctionalSystem != null ? obj.FunctionalSystem.Map(obj.UnitCatalog.CatalogUnitDefinitions) : new CatalogFunctionalSystemM();

            // Unlike file-system entries, the symbol is not set inside this loop, so rules are
            // mapped without touching ModelSymbol.
            treeFileSysData.QuantityCalculation = new ObservableCollection<RuleCalcListItem>();

            if (obj.QuantityCalculation != null)
            {
                foreach (var item in obj.QuantityCalculation)
                {
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeFileSysData.ParameterColl, true))
                        treeFileSysData.QuantityCalculation.Add(ruleCalcListItem);
                }
            }

            treeFileSysData.TextParamCalc = new ObservableCollection<RuleCalcListItem>();
            if (obj.TextParamCalc != null)
            {
                foreach (var item in obj.TextParamCalc)
                {
                    foreach (RuleCalcListItem ruleCalcListItem in item.Map(treeFileSysData.ParameterColl))
                        treeFileSysData.TextParamCalc.Add(ruleCalcListItem);
                }
            }
            return treeFileSysData;
        }

        /// <summary>
        /// Maps each catalog id entry to a stored catalog item with id and name, in order. A null
        /// collection gives an empty list.
        /// </summary>
        public static List<CatalogItem> Map(this ObservableCollection<CatalogIdM> model)
        {
            List<CatalogItem> retList = new List<CatalogItem>();

            if (model is not null)
            {
                foreach (CatalogIdM item in model)
                {
                    retList.Add(item.Map());
                }
            }

            return retList;
        }

        public static CatalogItem Map(this CatalogIdM model)
        {
            return new CatalogItem()
            {
                Id = model.Id,
                CatalogName = model.CatalogName,
            };
        }

        /// <summary>
        /// The Revit unit catalogs are always written as an empty list, so that data is not saved
        /// by this mapping.
        /// </summary>
        public static List<CatalogUnitDefinition> MapCatUnitDefColl(this ObservableCollection<UnitsCatalogM> model)
        {
            // Converts every display unit catalog to a definition, in order. The collection is
            // enumerated without a null check, so callers must pass one, even if empty.
            List<CatalogUnitDefinition> catUnitDefColl = new List<CatalogUnitDefinition>();

            foreach (UnitsCatalogM item in model)
            {
                catUnitDefColl.Add(item.MapCatUnitDef());
            }

            return catUnitDefColl;
        }

        public static CatalogUnitDefinition MapCatUnitDef(this UnitsCatalogM model)
        {
            // A new empty list is created for each definition, so no two results share the same
            // list instance.
            List<UnitsCatalogRevit> unitsCatalogsRevit = new List<UnitsCatalogRevit>();

            return new CatalogUnitDefinition()
            {
                SortOrder = model.SortOrder,
                DisplayName = model.DisplayName,
                IsUsedBy = model.IsUsedBy,
                Value = model.Value,
                MappingValue = model.MappingValue,
                IsEnabled = model.IsEnabled,
                Layer = model.Layer,
                UnitsCatalogRevit = unitsCatalogsRevit
            };
        }

        /// <summary>
        /// Null entries are skipped, so the result can be shorter than the input.
        /// </summary>
        public static ObservableCollection<CalculateItemM> MapToCalcItemM(this List<object> modelObj)
        {
            // The dynamic local passes each item on with run-time member lookup. Order is kept and
            // nulls are dropped, so [a, null, b] gives two items.
            ObservableCollection<CalculateItemM> calculateItemM = new ObservableCollection<CalculateItemM>();
            dynamic model;
            foreach (var item in modelObj)
            {
                if (item != null)
                {
                    model = item;
                    calculateItemM.Add(_mapToCalcItemM(model));
                }
            }

            return calculateItemM;
        }

        /// <summary>
        /// The source object must expose Count, Color with Red, Green and Blue, and the element and
        /// measure properties read below, because dynamic access fails at run time when a member is
        /// missing.
        /// </summary>
        private static CalculateItemM _mapToCalcItemM(object model)
        {
            // Every member is read by name at run time, so the source type needs only matching
            // member names, not a shared interface. The three colour channels are copied one by
            // one into a new colour object, so the result does not hold the source's colour
            // instance.
            dynamic calcModel = model;
            CalculateItemM tmp = new CalculateItemM();
            tmp.Count = calcModel.Count;
            tmp.Color = new Color();
            var modelTmp = calcModel.Color;
            tmp.Color.Blue = modelTmp.Blue;
            tmp.Color.Green = modelTmp.Green;
            tmp.Color.Red = modelTmp.Red;
            tmp.ElementCategory = calcModel.ElementCategory;
            tmp.ElementName = calcModel.ElementName;
            tmp.Volume = calcModel.Volume;
            tmp.Area = calcModel.Area;
            tmp.Length = calcModel.Length;
            tmp.Weight = calcModel.Weight;
            tmp.Mass = calcModel.Mass;

            return tmp;
        }

        /// <summary>
        /// Each non-null result must expose InstanceIds, each with NoString and an enumerable
        /// InstanceId of values that can be added as long.
        /// </summary>
        public static ObservableCollection<Result1M> MapToResult1(this List<object> modelObj)
        {
            // Copies each non-null result field by field, including the text forms of mass and
            // weight, and rebuilds its instance id groups as new collections in their original
            // order. Null entries in the input are skipped.
            ObservableCollection<Result1M> calculateItemM = new ObservableCollection<Result1M>();
            dynamic model;
            foreach (var item in modelObj)
            {
                if (item != null)
                {
                    model = item;
                    // The members are read by name, so every member listed below must exist on
                    // each non-null item, or the read fails at run time.
                    Result1M tmp = new Result1M();
                    {
                        tmp.Area = model.Area;
                        tmp.Count = model.Count;
                        tmp.Length = model.Length;
                        tmp.Mass = model.Mass;
                        tmp.MassTxt = model.MassTxt;
                        tmp.MaterialFormat = model.MaterialFormat;
                        tmp.Volume = model.Volume;
                        tmp.Weight = model.Weight;
                        tmp.WeightTxt = model.WeightTxt;

                        tmp.InstanceIds = new ObservableCollection<InstanceIdsM>();
                        InstanceIdsM instanceID;

                        // Each group keeps its NoString label and gets a fresh list of ids. Each
                        // id goes through a dynamic conversion to long when added, so an int
                        // source value widens and a value that cannot be converted fails at run
                        // time.
                        foreach (var temp in model.InstanceIds)
                        {
                            instanceID = new InstanceIdsM();
                            instanceID.NoString = temp.NoString;
                            instanceID.InstanceId = new ObservableCollection<long>();

                            foreach (var tempID in temp.InstanceId)
                            {
                                instanceID.InstanceId.Add(tempID);
                            }
                            tmp.InstanceIds.Add(instanceID);
                        }

                        calculateItemM.Add(tmp);
                    }
                }
            }
            return calculateItemM;
        }

        public static ObservableCollection<SelectedCatalogItemM> MapToSelectedCatItems(this List<object> modelObj)
        {
            ObservableCollection<SelectedCatalogItemM> SelectedCatItmsM = new ObservableCollection<SelectedCatalogItemM>();
            // Instance ids of every item are collected first so that an item whose Count is null
            // can be given the number of items sharing its InstanceId; three items with InstanceId
            // 7 each get a count of 3.
            List<int> allInstanceIds = getAllInstanceIds(modelObj);
            // Null items are skipped and produce no entry in the result. The others each produce
            // exactly one SelectedCatalogItemM, in input order.
            foreach (var item in modelObj)
            {
                dynamic model = item;
                if (item != null)
                {
                    SelectedCatalogItemM tmp = new SelectedCatalogItemM();

                    // Each property is copied only when the loosely typed item has it and it is
                    // not null, so absent values keep the defaults of SelectedCatalogItemM.
                    if (isContainProp(item, "Area"))
                        if (model.Area != null)
                            tmp.Area = model.Area;

                    // The else binds to the inner if, so the count is derived from matching
                    // instance ids only when a Count property exists and holds null.
                    if (isContainProp(item, "Count"))
                        if (model.Count != null)
                            tmp.Count = model.Count;

                    else tmp.Count = allInstanceIds.Where(x => x == model.InstanceId).Count();

                    // CatalogId is copied unchanged, while ElementId and InstanceId below are
                    // stored as strings through ToString, so numeric ids of any type end up as
                    // text.
                    if (isContainProp(item, "CatalogId"))
                        if (model.CatalogId != null)
                            tmp.CatalogId = model.CatalogId;

                    if (isContainProp(item, "ElementId"))
                        if (model.ElementId != null)
                            tmp.ElementId = model.ElementId.ToString();

                    if (isContainProp(item, "InstanceId"))
                        if (model.InstanceId != null)
                            tmp.InstanceId = model.InstanceId.ToString();

                    if (isContainProp(item, "Length"))
                        if (model.Length != null)
                            tmp.Length = model.Length;

                    if (isContainProp(item, "Mass"))
                        if (model.Mass != null)
                            tmp.Mass = model.Mass;

                    // An item with a Parameters property always gets a collection, empty when the
                    // value is null.
                    if (isContainProp(item, "Parameters"))
                    {
                        tmp.Parameters = new ObservableCollection<ParameterM>();

                        if (model.Parameters != null)
                            tmp.Parameters = ((IEnumerable<dynamic>)model.Parameters).Select(x => new ParameterM
                            {
                                Guid = x.Guid,
                                Id = x.Id,
                                Name = x.Name,
                                Value = x.Value
                            }).ToObservableCollection();
                    }

                    // A nested selected item is mapped through MapToSelectedCatItem, which reads
                    // its members without the existence checks used here.
                    if (isContainProp(item, "SelectedItem"))
                        if (model.SelectedItem != null)
                            tmp.SelectedItem = MapToSelectedCatItem(model.SelectedItem);
                    
                    if (isContainProp(item, "Transparency"))
                        if (model.Transparency != null)
                            tmp.Transparency = model.Transparency;
                    
                     if (isContainProp(item, "Volume"))
                        if (model.Volume != null)
                            tmp.Volume = model.Volume;
                    
                     if (isContainProp(item, "Weight"))
                        if (model.Weight != null)
                            tmp.Weight = model.Weight;

                     // ElementId is written three times: first as the string form of ElementId,
                     // then with InstanceId, and last with ElementId again, so when both exist the
                     // ElementId value wins.
                     if (isContainProp(item, "InstanceId"))
                        if (model.InstanceId != null)
                            tmp.ElementId = model.InstanceId.ToString();

                     if (isContainProp(item, "ElementId"))
                        if (model.ElementId != null)
                            tmp.ElementId = model.ElementId.ToString();
                     
                    SelectedCatItmsM.Add(tmp);
                }
            }
            return SelectedCatItmsM;
        }

        /// <summary>
        /// Gathers the InstanceId of every item that has one; duplicates are kept because they
        /// drive the counts.
        /// </summary>
        private static List<int> getAllInstanceIds(List<object> elmnts)
        {
            // The result lists one int for each item that has an InstanceId, in input order, and
            // MapToSelectedCatItems counts matches in it.
            List<int> retIds = new List<int>();

          
            foreach (var item in elmnts)
            {
                dynamic ee = item;
                if (!tryGetPropValue(ee, "InstanceId"))
                    continue;

                // String items are skipped so they add no id, even if the property check passes
                // for them.
                if (item is string)
                    continue;

                // The dynamic value is converted to int when added, so ids must be convertible to
                // int. Ids 7, 7 and 9 give [7, 7, 9].
                retIds.Add(ee.InstanceId);
            }

            return retIds;
        }

        /// <summary>
        /// Reads a nested selected item directly, without checking whether each property exists, so
        /// the nested object must expose all the properties read here.
        /// </summary>
        private static SelectedCatalogItemM MapToSelectedCatItem(object model)
        {
            dynamic mdel = model;

            // ElementId and InstanceId use the null-conditional operator, so a null id stays null
            // instead of becoming text. Count, Area, CatalogId and Length are copied as they are.
            SelectedCatalogItemM selectedM = new  SelectedCatalogItemM()
            {
                Count = mdel.Count,
                Area = mdel.Area,
                CatalogId = mdel.CatalogId,
                ElementId = mdel.ElementId?.ToString(),
                InstanceId = mdel.InstanceId?.ToString(),
                Length = mdel.Length,
            };

            // Parameters is always a collection: empty when the nested item has none, otherwise
            // one ParameterM per entry with Guid, Id, Name and Value.
            selectedM.Parameters = new ObservableCollection<ParameterM>();

            if (mdel.Parameters != null)
                selectedM.Parameters = ((IEnumerable<dynamic>)mdel.Parameters).Select(x => new ParameterM
                {
                    Guid = x.Guid,
                    Id = x.Id,
                    Name = x.Name,
                    Value = x.Value
                }).ToObservableCollection();

                // Mass, transparency, volume and weight are copied after the parameters and are
                // read whether or not Parameters is null.
                selectedM.Mass = mdel.Mass;
                selectedM.Transparency = mdel.Transparency;
                selectedM.Volume = mdel.Volume;
                selectedM.Weight = mdel.Weight;

                return selectedM;

        }

        /// <summary>
        /// Looks a property up by name on a loosely typed object, so callers can test before
        /// reading.
        /// </summary>
        private static bool isContainProp(object model, string propName)
        {
            // Passing a dynamic argument makes the tryGetPropValue call bind at run time to the
            // object's actual type.
            dynamic item = model;
            return tryGetPropValue(item, propName);
        }

        /// <summary>
        /// Copies only the tree structure and basic flags; ChildItems and RuleCalcItems are shared
        /// with the source, not copied.
        /// </summary>
        public static TreeItemM MapToTreeM(this TreeItemM model)
        {
            return new TreeItemM()
            {
                Name = model.Name,
                Children = model.Children,
                ChildItems = model.ChildItems,
                Id = model.Id,
                IsFilteredOut = model.IsFilteredOut,
                IsBrowsable = model.IsBrowsable,
                IsExpanded = model.IsExpanded,
                IsReadOnly = model.IsReadOnly,
                ParentId = model.ParentId,
                RuleCalcItems = model.RuleCalcItems,
                Type = model.Type,
            };
        }

        /// <summary>
        /// Keeps only the parameters whose display name matches one of the four markers, in input
        /// order. Example: with rvt_mapping Wall, a parameter whose name resolves to TPlus Height
        /// becomes TPlus Height-Wall and is kept. A parameter named Width becomes Width-Wall and is
        /// dropped.
        /// </summary>
        public static ObservableCollection<ParameterM> Map(this List<Autodesk.Revit.DB.Parameter> model, string rvt_mapping)
        {
            ObservableCollection<ParameterM> parameterMs = new ObservableCollection<ParameterM>();
            foreach (var item in model)
            {
                // Only parameters whose mapped name contains "TPlus", "TRequired", "T-" or "TCalc"
                // are kept; the name carries the "-" + rvt_mapping suffix, so a suffix containing
                // "T-" also lets a parameter through.
                if (item.Map(rvt_mapping).Name.Contains("TPlus") || item.Map(rvt_mapping).Name.Contains("TRequired")
                    || item.Map(rvt_mapping).Name.Contains("T-") || item.Map(rvt_mapping).Name.Contains("TCalc"))
                    parameterMs.Add(item.Map(rvt_mapping));
            }
            return parameterMs;
        }

        /// <summary>
        /// Positive element ids take the name from the definition's description. Other ids,
        /// including the negative ids Revit uses for built-in parameters, take the definition name.
        /// Either way the mapping suffix is appended after a hyphen. Guid and Id are stored as
        /// strings, and Value is Revit's display text from AsValueString.
        /// </summary>
        private static ParameterM Map(this Autodesk.Revit.DB.Parameter model, string rvt_mapping)
        {
            return new ParameterM()
            {
                Guid = model.Guid.ToString(),
                Id = model.Id.ToString(),
                Name = model.Id.IntegerValue > 0 ? model.Definition.getDescription() + "-" + rvt_mapping: model.Definition.Name + "-" + rvt_mapping,
                Value = model.AsValueString()
            };
        }

        /// <summary>
        /// Reads the catalog id and rule item by name at run time and converts the instance id with
        /// Convert.ToInt32. A long or a numeric string is accepted, while a value outside the int
        /// range throws.
        /// </summary>
        public static RvtSelectedElmntM MapToRvtSelectedElement(object model)
        {
            dynamic existingModel = model;

            return new RvtSelectedElmntM()
            {
                CatalogId = existingModel.CatalogId,
                InstanceId = Convert.ToInt32(existingModel.InstanceId),
                RuleCalcItem = existingModel.RuleCalcItem,
            };
        }



        #region MapRuleCalcListItem

        /// <summary>
        /// Converts one stored calculation element into display rule items, resolving parameter
        /// filters against paramColl by name.
        /// </summary>
        public static List<RuleCalcListItem> Map(this CatalogElement catalogElement, ObservableCollection<ParameterM> paramColl, bool isQuantity = false)
        {
            List<RuleCalcListItem> item = new List<RuleCalcListItem>();

            List<CategoryFilter> categoryFilters = new List<CategoryFilter>();
            // Filters, rules, assembly code and calculation code are taken from the element only
            // for quantity rules; text rules keep the empty defaults and take their assembly code
            // from the element's parameter value.
            if (isQuantity) categoryFilters = catalogElement.CategoryFilter;

            List<ParameterFilter> parameterFilters = new List<ParameterFilter>();
            if (isQuantity) parameterFilters = catalogElement.ParameterFilter;

            List<CalculationRule> rules = new List<CalculationRule>();
            if (isQuantity) rules = catalogElement.CalculationRules;

            string assemblyCode = "";
            if (isQuantity) assemblyCode = catalogElement.AssemblyCode;
            else
            {
                // For text rules, a missing element or parameter leaves the code as "", while
                // quantity rules read AssemblyCode directly.
                if (catalogElement is not null && catalogElement.Parameter is not null) assemblyCode = catalogElement.Parameter.Value;
            }

            string calcParameterCode = "";
            // The calculation parameter code is also quantity only; text items never set
            // CalculationParameterCode.
            if (isQuantity) calcParameterCode = catalogElement.CalculationParameterCode;

            // One list item is produced for each element in Elements, and each item gets its own
            // copy of the filters and rules, so the output length equals Elements.Count.
            foreach (var calcElem in catalogElement.Elements)
            {
                
                // Every item built from one element shares the same assembly code and calculation
                // parameter code; only FromElement differs between them.
                RuleCalcListItem retRuleCalcListItem = new RuleCalcListItem();

                // Filter and rule collections are created only for quantity items. Text items
                // leave them as a new RuleCalcListItem has them.
                if(isQuantity)retRuleCalcListItem.CategoryFilter = new ObservableCollection<CategoryFilterM>();
                if(isQuantity) retRuleCalcListItem.ParameterFilter = new ObservableCollection<ParameterFilterM>();
                retRuleCalcListItem.FromElement = calcElem;
                retRuleCalcListItem.AssemblyCode = assemblyCode;
                if(isQuantity)retRuleCalcListItem.CalculationParameterCode = calcParameterCode;
                if(isQuantity)retRuleCalcListItem.CalculationRules = new ObservableCollection<CalculationRuleM>();

                if (isQuantity)
                {
                    if (catalogElement.CategoryFilter is not null && catalogElement.CategoryFilter.Count > 0)
                    {

                        // Category filters are copied by name and project name, one display filter
                        // per stored filter, in order.
                        foreach (var cF in categoryFilters)
                        {
                            retRuleCalcListItem.CategoryFilter.Add(new CategoryFilterM
                            {
                                Name = cF.Name,
                                ProjectName = cF.ProjectName
                            });
                        }

                    }
                    else
                    {
                        // With no category filters stored, a single "*" filter with no project
                        // name is added, so every quantity item has at least one category filter.
                        retRuleCalcListItem.CategoryFilter.Add(new CategoryFilterM
                        {
                            Name = "*",
                            ProjectName = null

                        });
                    }


                    // Parameter filters resolve their parameter by name in paramColl. A name with
                    // no match still yields a filter, with a null Parameter and the stored value.
                    // With no stored filters the list stays empty; unlike category filters, no
                    // wildcard is added.
                    if (catalogElement.ParameterFilter is not null && parameterFilters.Count > 0)
                    {

                        foreach (var pF in parameterFilters)
                        {
                            retRuleCalcListItem.ParameterFilter.Add(new ParameterFilterM
                            {
                                Parameter = findParameterByName(paramColl, pF.Parameter),
                                Value = pF.Value
                            });
                        }
                    }
                }

                if (isQuantity)
                {
                    if (catalogElement.CalculationRules is not null && catalogElement.CalculationRules.Count > 0)
                    {
                        foreach (var rule in rules)
                        {
                            // Each rule's calculation unit is mapped. A stored conversion factor
                            // of 0 becomes 1 and any other factor is kept: 0 gives 1, and 2.5
                            // stays 2.5.
                            retRuleCalcListItem.CalculationRules.Add(new CalculationRuleM
                            {
                                CalculationUnit = rule.CalculationUnit.Map(),
                                ConversionFactor = rule.ConversionFactor == 0 ? 1 : rule.ConversionFactor
                            });
                        }
                    }
                }
                // Items are added in the order of Elements, so an element with no entries
                // contributes nothing.
                item.Add(retRuleCalcListItem);
            }

            return item;
        }

        private static ParameterM findParameterByName(ObservableCollection<ParameterM> paramColl, TCADCATCOM.DL.Models.CalcSettings.Parameter param)
        {
            // A missing filter parameter maps to null without searching paramColl.
            if (param == null) return null;

            // Names containing "clash__DEPRECATED__" are matched against the entry named exactly
            // "clash__"; any other name needs an exact match, and a miss yields null.
            if(!param.Name.Contains("clash__DEPRECATED__")) return paramColl.Where(x => x.Name == param.Name).FirstOrDefault();
            
            return paramColl.Where(x => x.Name == "clash__").FirstOrDefault();
        }
        #endregion
    }
}
