/*
 * Builds a display row for a selected specification or classifier entry, filling its description,
 * price, calculation unit and Revit type and instance fields from the matching data source. The
 * constructor stores the identifiers first and then branches on RvtCmdType. Specification row
 * types read a spec stamp by numeric ID. CategoriesOfGOST resolves a catalog object and then its
 * row in a reference table named by that object. The remaining classifier types load a record by
 * Value. A successful lookup returns early, and ToRvtElmntColl flattens only the identifying
 * fields into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENTERIX.IL.DAL.ТипорозмерныйРяд;
using RENTERIX.IL.Services.Env;
using RENTERIX.IL.Utils;

using RENTERIX.PL.Controls.BrowsersReadonly;
using RENTERIX.PL.Models.Systems.Refbooks;

using TCADCATCOM.Utils;

namespace RENTERIX.PL.Controls;

public class ListViewCatItem
{
    /// <summary>
    /// The isCatalogObj argument defaults to false and replaces the property initializer's true.
    /// Which string gets parsed depends on the branch: spec rows parse ID, and classifier rows
    /// parse Value.
    /// </summary>
    public ListViewCatItem(string iD, string value, long rvtObjId, RvtCmdType rvtCmdType, bool isCatalogObj = false)
    {
        IsCatalogObj = isCatalogObj;
        
        ID = iD;
        Value = value;
        RvtObjId = rvtObjId;
        RvtCmdType = rvtCmdType;

        #region Спецификация
        // For specification rows, ID holds the numeric spec stamp id. If ID is not an integer or
        // no stamp is found, every derived field keeps its initializer: empty strings and a price
        // of 0.
        if (RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Section ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_ElmntGroup_SingleElmnt ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_News_SingleElmnt ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Material_SingleElmnt ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_OtherProduct_SingleElmnt ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Complex_SingleElmnt ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Free ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Document_CommonRow ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Document_CommonRow_Sheet ||
            RvtCmdType == RvtCmdType.SpecDoc_Row_Type_Document_CommonRow_Block
        )
        {
            if (int.TryParse(ID, out int retVal))
            {
                // Only the first stamp returned for this id under the specifications node is used,
                // and it is cast to SpecStamp.
                SpecStamp s = (SpecStamp)SpecStampHelper.GetSpecStamp(
                        iD: retVal, 
                        ownerSubSysNode: SubSysNodeSpecStampA.MDTElmnt_Specifications
                    )
                    .FirstOrDefault();
                if (s is not null)
                {
                    CatObjDescription = s.ЗначВТаблице_ОбозначениеДляЛС;
                    // A missing price maps to 0. For example, null becomes 0 while 250.0 stays
                    // 250.0.
                    CatObjPrice = s.ЗначВТаблице_Цена.HasValue ? s.ЗначВТаблице_Цена.Value : 0;
                    CalcUnitName = s.CalcUnit_Classif_Name;
                    CalcType = s.ElmntCalcType;
                    Inst_UId = s.Inst_UId;
                    Inst_Category_Name = s.Inst_Category_Name;
                    Type_Name = s.Type_Name;
                    Type_Uid = s.Type_Uid;
                    Type_FamilyName = s.Type_FamilyName;
                }
            }
            
            // Leaving here means spec rows never enter the classifier switch or the final category
            // reset.
            return;
        }
        #endregion
        
        #region Все остальные классификаторы готовим к выдаче в ListViewCatItem
        
        // Stays null when no case below matches or a lookup finds nothing, and that leads to the
        // empty category at the end.
        RecordCatalog? recordInCatalog = null;
        
        switch (RvtCmdType)
        {
            // GOST categories take two steps. Value identifies a catalog object, whose TableName
            // picks the reference table and whose ElmntIID is the row id in that table.
            case RvtCmdType.CategoriesOfGOST:
                //в объекте catItem данные об объекте classifObj у нас присутствуют
                CatObj catItem = IL.Utils.CatObjHelper.СatObj(
                    ownerSubSysNode: SubSysNodeSpecStampA.MDTElmnt_Specifications, 
                    iD: Value
                );
                // A table name not listed here leaves recordInCatalog null, so control breaks out
                // to the final reset. Int32.Parse throws for a non-numeric ElmntIID.
                switch (catItem.TableName)
                {
                    case "УниверсалььныеРазмерныеРяды": recordInCatalog = new УниверсалььныеРазмерныеРядыDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Резьбы": recordInCatalog = new RebooksProject.ResbyDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "ТрубыСтальные": recordInCatalog = new RebooksProject.ТрубыСтальныеDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "ПрофилиСтальные": recordInCatalog = new RebooksProject.ПрофилиСтальныеDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Стеллажи": recordInCatalog = new RebooksProject.СтеллажиDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Плиты": recordInCatalog = new RebooksProject.ПлитыDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Рельсы": recordInCatalog = new RebooksProject.РельсыDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "ШпункиСвайныеШирокие": recordInCatalog = new RebooksProject.ШпункиСвайныеШирокиеDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Двутавры": recordInCatalog = new RebooksProject.ДвутаврыDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "ШпункиШагающие": recordInCatalog = new RebooksProject.ШпункиШагающиеDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                    case "Швеллеры": recordInCatalog = new RebooksProject.ШвеллерыDAL().SelectByID(Int32.Parse(catItem.ElmntIID)); break;
                }

                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    // The price goes through its string form to become a double, and a null price
                    // gives 0.
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    // Unit, calculation type and the Revit instance and type fields come from the
                    // catalog object, not the table row. Only the description and price come from
                    // the row.
                    CalcUnitName = catItem.CalcUnit_Classif_Name;
                    CalcType = catItem.ElmntCalcType;
                    Inst_UId = catItem.Inst_UId;
                    Inst_Category_Name = catItem.Inst_Category_Name;
                    Type_Name = catItem.Type_Name;
                    Type_Uid = catItem.Type_Uid;
                    Type_FamilyName = catItem.Type_FamilyName;
                    return;
                }

                break;
            
            case RvtCmdType.Classifier_LaborСosts:
                // In the classifier cases, Value is parsed as the record id, and int.Parse throws
                // if it is not numeric.
                recordInCatalog = new TrudozatratyDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    // The category name is the ConstructionDetails category of the current owner
                    // document. The null-conditional gives null if GetCategory returns none.
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
            
            case RvtCmdType.Classifier_MarkedProduct:
                recordInCatalog = new MarkedProductDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
            
            case RvtCmdType.Classifier_UnmarkedProduct:
                recordInCatalog = new UnmarkedProductDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
            
            case RvtCmdType.Classifier_WorkEquipment:
                recordInCatalog = new WorkEquipmentDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
            
            case RvtCmdType.Classifier_Complex:
                recordInCatalog = new ComplexDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
            
            // News rows set no category name, so Inst_Category_Name keeps its empty initializer.
            case RvtCmdType.Cd_Spec_Row_Common_Type_News:
                recordInCatalog = new NewsDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    return;
                }
                break;
            
            case RvtCmdType.Cd_Spec_Row_Common_Type_Document:
                recordInCatalog = new DocumentationDAL().SelectByID(int.Parse(Value));
                if (recordInCatalog is not null)
                {
                    CatObjDescription = recordInCatalog.ЗначВТаблице_ОбозначениеДляЛС;
                    CatObjPrice = recordInCatalog.ЗначВТаблице_Цена is not null ? double.Parse(recordInCatalog.ЗначВТаблице_Цена.ToString()!) : 0;
                    CalcUnitName = recordInCatalog.CalcUnit_Classif_Name;
                    Inst_Category_Name = Category.GetCategory(MvMdl.OwnerDoc!, RvtCategory.ConstructionDetails)?.Name;
                    return;
                }
                break;
        }
        #endregion

        #region Если ничего не выбрано для классификатора
        // Reached when the type matched no case or the lookup returned null. Description, price
        // and unit then stay at their defaults.
        Inst_Category_Name = string.Empty;
        #endregion
    }
    
    /// <summary>
    /// The true initializer is always overwritten by the constructor argument.
    /// </summary>
    public bool IsCatalogObj { get; set; } = true;
    public string ID { get; set; } = null!;
    public string Value { get; set; } = null!;
    /// <summary>
    /// Element id supplied by the caller; ToRvtElmntColl stores it as a string.
    /// </summary>
    public long RvtObjId { get; set; }
    public RvtCmdType RvtCmdType { get; set; }
    public string CatObjDescription { get; set; } = string.Empty;
    /// <summary>
    /// Zero unless a looked-up record carries a price.
    /// </summary>
    public double CatObjPrice { get; set; }
    public string CalcUnitName { get; set; } = string.Empty;
    public string CalcType { get; set; } = string.Empty;
    public string Type_Uid { get; set; } = string.Empty;
    public string Inst_UId { get; set; } = string.Empty;
    public string Inst_Category_Name { get; set; } = string.Empty;
    public string Type_FamilyName { get; set; } = string.Empty;
    public string Type_Name { get; set; } = string.Empty;
    /// <summary>
    /// Packs the identifying fields in a fixed order, for example [false, "17", "17", "12345",
    /// "Classifier_Complex"]. Looked-up values such as price or description are not included.
    /// </summary>
    public List<object> ToRvtElmntColl() => [IsCatalogObj, ID, Value, RvtObjId.ToString(), RvtCmdType.ToString()];
}
