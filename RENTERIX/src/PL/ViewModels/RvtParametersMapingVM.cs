#region NameSpaces
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

using CommunityToolkit.Mvvm.Input;

using Microsoft.Extensions.Hosting;

using org.matheval;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using TCADCATCOM.PL.Models;

using RENTERIX.PL.Models;
using RENTERIX.PL.Views;

using static org.matheval.Expression;
#endregion

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// Dialog view model that maps a catalogue item's parameters: title, calculation unit, action,
    /// price and quantity formula, and the list of rule parts.
    /// </summary>
    public class RvtParametersMapingVM : BaseDialogVM
    {
        #region private Variables
        private ObservableCollection<ParameterM> parametersColl;

        private RvtSelectedElmntM rvtSelectedElmntM;

        private string evaluateRes;

        private double evaluateResNum;

        private string evaluateResPrice;

        private double evaluateResPriceNum;

        private string expressionFormula;

        private string titleVal;

        private StaticTypeItem actionItem;

        private ObservableCollection<CalculationUnitM> calculationUnitColl;

        private TreeItemM catItem;

        private ObservableCollection<RuleCalcListItem> ruleCalcListItemColl;

        private Brush expressionBorderColor;

        private string descriptionWatermark;

        private string expressionFormulaWithValues;

        private string expressionFormulaForSaving;

        private bool isExpandedRule;
        #endregion

        #region Constructor

        public RvtParametersMapingVM()
        {
            // Commands are created once here, so the view can bind to them as soon as it gets this
            // view model.
            _initCommands();
        }

        #endregion

        #region Properties

        public ObservableCollection<ParameterM> ParametersColl
        {
            get { return parametersColl; }
            set
            {
                parametersColl = value;
                OnPropertyChanged(nameof(ParametersColl));
            }
        }

        /// <summary>
        /// RevitSelectedElement returned when catalog search yield a result
        /// </summary>
        public RvtSelectedElmntM RvtSelectedElmnt
        {
            get { return rvtSelectedElmntM; }
            set
            {
                rvtSelectedElmntM = value;
                OnPropertyChanged(nameof(RvtSelectedElmnt));
            }
        }

        public string EvaluateRes
        {
            get { return evaluateRes; }
            set
            {
                evaluateRes = value;
                OnPropertyChanged(nameof(EvaluateRes));
            }
        }

        public double EvaluateResNum
        {
            get { return evaluateResNum; }
            set
            {
                evaluateResNum = value;
                OnPropertyChanged(nameof(EvaluateResNum));
            }
        }

        public string EvaluateResPrice
        {
            get { return evaluateResPrice; }
            set
            {
                evaluateResPrice = value;
                OnPropertyChanged(nameof(EvaluateResPrice));
            }
        }

        public double EvaluateResPriceNum
        {
            get { return evaluateResPriceNum; }
            set
            {
                evaluateResPriceNum = value;
                OnPropertyChanged(nameof(EvaluateResPriceNum));
            }
        }
        public string ExpressionFormula
        {
            get { return expressionFormula; }
            set
            {
                expressionFormula = value;
                OnPropertyChanged(nameof(ExpressionFormula));
            }
        }

        public string TitleVal
        {
            get => titleVal;
            set
            {
                titleVal = value;
                OnPropertyChanged(nameof(TitleVal));
            }
        }

        public StaticTypeItem ActionItem
        {
            get { return actionItem; }
            set
            {
                actionItem = value;
                OnPropertyChanged(nameof(ActionItem));
            }
        }

        public ObservableCollection<CalculationUnitM> CalculationUnitColl
        {
            get { return calculationUnitColl; }
            set
            {
                calculationUnitColl = value;
                OnPropertyChanged(nameof(CalculationUnitColl));
            }
        }

        /// <summary>
        /// Entity selected from revitCatalog
        /// </summary>
        public TreeItemM CatItem
        {
            get => catItem;

            set
            {
                catItem = value;
                OnPropertyChanged(nameof(CatItem));
            }

        }

        public ObservableCollection<RuleCalcListItem> RuleCalcListItemColl
        {
            get { return ruleCalcListItemColl; }
            set
            {
                ruleCalcListItemColl = value;
                OnPropertyChanged(nameof(RuleCalcListItemColl));
            }
        }

        public Brush ExpressionBorderColor
        {
            get { return expressionBorderColor; }
            set
            {
                expressionBorderColor = value;
                OnPropertyChanged(nameof(ExpressionBorderColor));
            }
        }

        public string DescriptionWatermark
        {
            get { return descriptionWatermark; }
            set
            {
                descriptionWatermark = value;
                OnPropertyChanged(nameof(DescriptionWatermark));
            }
        }

        public string ExpressionFormulaWithValues
        {
            get { return expressionFormulaWithValues; }
            set
            {
                expressionFormulaWithValues = value;
                OnPropertyChanged(nameof(ExpressionFormulaWithValues));
            }
        }

        public string ExpressionFormulaForSaving
        {
            get { return expressionFormulaForSaving; }
            set
            {
                expressionFormulaForSaving = value;
                OnPropertyChanged(nameof(ExpressionFormulaForSaving));
            }
        }

        public bool IsExpandedRule
        {
            get => isExpandedRule;

            set
            {
                isExpandedRule = value;
                OnPropertyChanged(nameof(IsExpandedRule));
            }

        }
        #endregion

        #region Commands

        private void _initCommands()
        {
            // Every command here can always run, because each CanExecute method simply returns
            // true.
            CloseRvtPrmCmd = new RelayCommand(OnClose, CanClose);
            SavePrmsMapCmd = new RelayCommand(OnSavePrmsMap, CanSavePrmsMap);
            AddNewRulePartCmd = new RelayCommand(OnAddNewRulePart, CanAddNewRulePart);
            DeleteRulePartCmd = new RelayCommand<object>(OnDeleteRulePart, param => CanDeleteRulePart());
            CheckValidationCmd = new RelayCommand(OnCheckValidation, CanCheckValidation);
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// CMND to Close Parameter map dialog
        /// </summary>
        public RelayCommand CloseRvtPrmCmd { get; private set; }

        // Method to execute "CloseRvtPrmCmd"
        private void OnClose()
        {
            CloseDialog();
        }

        // Method to check whether the "CloseRvtPrmCmd" can be executed
        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// CMND to Save Parameters map info
        /// </summary>
        public RelayCommand SavePrmsMapCmd { get; private set; }

        // Method to execute "SavePrmsMapCmd"
        private void OnSavePrmsMap()
        {
            // DialogResult is set before the dialog closes so the caller reads true only when the
            // user saves, and not when the user closes.
            DialogResult = true;

            CloseDialog();
        }

        // Method to check whether the "SavePrmsMapCmd" can be executed
        private bool CanSavePrmsMap()
        {
            return true;
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// CMND to Add New Rule Part
        /// </summary>
        public RelayCommand AddNewRulePartCmd { get; private set; }

        // Method to execute "AddNewRulePartCmd"
        private void OnAddNewRulePart()
        {
            // A new rule part always goes at the end, so it takes its bracket flag and parameter
            // list from the current last item.
            RuleCalcListItem blankItem = createBlancRuleItem();

            RuleCalcListItemColl.Add(blankItem);
        }

        // Method to check whether the "AddNewRulePartCmd" can be executed
        private bool CanAddNewRulePart()
        {
            return true;
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// CMND to Delete Rule Part
        /// </summary>
        public RelayCommand<object> DeleteRulePartCmd { get; private set; }

        // Method to execute "DeleteRulePartCmd"
        private void OnDeleteRulePart(object param)
        {
            // A parameter that is not a RuleCalcListItem is ignored and leaves the list unchanged.
            if (param is RuleCalcListItem ruleItem)
            {
                // Delete clicked Rule
                int deletedIndex = RuleCalcListItemColl.IndexOf(ruleItem);
                // The description is read before removal, because RemoveAt shifts the later items
                // down one index.
                var descr = RuleCalcListItemColl[deletedIndex].Description;

                RuleCalcListItemColl.RemoveAt(deletedIndex);

                // The first remaining item must always carry the left bracket, so removing index 0
                // moves the bracket to the new head. An emptied list is left as it is.
                if (deletedIndex == 0)
                {
                    if (RuleCalcListItemColl.Count > 0)
                    {
                        //Add Left bracket "(" to the first element after deleting
                        RuleCalcListItemColl.ElementAt(0).IsLeftBracket = true;
                    }

                }
                else
                {
                    // When the removed item was not the first, the item before it takes over the
                    // removed item's description. For example, removing index 2 of [A,B,C,D] gives
                    // the description of C to B.
                    RuleCalcListItemColl.ElementAt(deletedIndex - 1).Description = descr;
                }

            }

        }

        // Method to check whether the "DeleteRulePartCmd" can be executed
        private bool CanDeleteRulePart()
        {
            return true;
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// CMND to check validation of formula expression 
        /// </summary>
        public RelayCommand CheckValidationCmd { get; private set; }

        // Method to execute "CheckValidationCmd"
        private void OnCheckValidation()
        {
            // An empty formula stops here with a message. A null formula is not equal to
            // string.Empty, so it passes this check.
            if (ExpressionFormula == string.Empty)
            {
                MessageBox.Show("ارسال پارامتر جهت اعتبارسنجی فرمول انجام نشد");
                return;
            }

            //decreatedParams gathering
            var coll = ParametersColl.Where(x => x.Type is not null && x.Type.Name ==
            "decreated");

            // Only parameters whose type name is "decreated" are passed on as the source or
            // virtual parameter list.
            var items = coll.Select(x => x.Name).ToList();

            var decreatedParams = ProjectList.GetSourceOrVirtualParamList(items);

            //Opreator Handling
            string res = CMethod.GetEvaluationForOneLine(ExpressionFormula, decreatedParams, ParametersColl.ToList(),
                EvaluateResPrice, "ौलत्ह");

            // An empty result means evaluation failed. EvaluateRes then keeps its previous value,
            // because it is set only on success.
            if (res == string.Empty)
            {
                MessageBox.Show("ارسال پارامتر جهت اعتبارسنجی فرمول انجام نشد");
                return;
            }

            //Sets EvaluateRes property
            EvaluateRes = res;
        }

        /// <summary>
        /// init fields then filling, this is done for the first time to fill parameters map dialog
        /// </summary>
        private void fillFields()
        {
            //Get Element Parameters List
            List<ParameterM> paramsElmnt = CatItem.ParametersM;

            // With no element parameters, nothing is filled. The tree item is reselected so its
            // selection handlers run again.
            if (paramsElmnt == null
                || paramsElmnt.Count == 0)
            {
                //Get WPF TreeView Control
                TreeViewItem treeViewItem = TreeViewWPFVM.TreeViewObject;

                //Select last Item in WPF TreeView
                treeViewItem.IsSelected = false;
                // Setting false and then true makes IsSelected change even when the item was
                // already selected, so the change notification still fires.
                treeViewItem.IsSelected = true;

                return;
            }

            //group by diffrent types
            var grPrmsElmnt = paramsElmnt.GroupBy(x => x.Type.Description);

            //Get RVT ActionItems
            List<StaticTypeItem> rvtActionItemList = ActionTypeCatalogGridVM.RvtActionItemsList;

            //Get RVT ActionItem With Title "عمل"
            ActionItem = rvtActionItemList.Where(
                                  x => x.Title == "عمل").FirstOrDefault();

            // The action parameter and its filter are found through the same title literal used to
            // pick ActionItem just above.
            RvtSelectedElmnt = new RvtSelectedElmntM()
            {
                RvtParameterM = _findParamVByName("عمل"),
                ParameterFilter = new ParameterFilterM()
                {
                    StaticTypeItems = rvtActionItemList
                },
                SelectedValue = ActionItem
            };

            //Fill Title Field
            var titleParam = grPrmsElmnt.Where(x => x.Key == "عنوان").SelectMany(x => x).ToList();

            // At least one parameter in the title group is required, or indexing [0] throws. The
            // same parameter also supplies the unit id.
            TitleVal = titleParam[0].Value;

            //Fill Calculation unit field
            //Get Static xml Calculation Units
            List<CalculationUnitM> calUnitItems = CalculationUnitGridVM.RvtunitItemList;

            // Unit must hold an integer id, because int.Parse throws on empty or non-numeric text.
            int unitId = int.Parse(titleParam[0].Unit);

            // A calculation unit with this id must exist in the list, or indexing [0] on the empty
            // result throws.
            CalculationUnitM calcUnit = calUnitItems.Where(x => x.Id == unitId).ToList()[0];

            // The combo box is given a one-item collection holding only the matched unit.
            CalculationUnitColl = new ObservableCollection<CalculationUnitM>()
            {
                calcUnit
            };

            //Fill Dynamic Expression
            List<ParameterM> parametersCollDynamic = ParameterFilterVM.ParametersM.FindAll(x => x.Type.Name == "decreated");

            ParametersColl = new ObservableCollection<ParameterM>(parametersCollDynamic);

            EvaluateResPrice = CatItem.PriceFormula;

            // An empty price formula skips digit-group formatting and is shown as it is.
            if (EvaluateResPrice != string.Empty)
            {
                EvaluateResPrice = EvaluateResPrice.FormatPriceHNDistsSplitter();
            }

            EvaluateRes = CatItem.EvaluateFormula;

            //set Evaluate Max Digits after point, due to unit attribute MaxRound
            CMethod.FormatExpressText();

            // The formula comes from the catalogue item before the rule list is built, so that the
            // expression text is formatted for rule modeling.
            ExpressionFormula = CatItem.Formula;

            //set Expression Max Digits after point, for in RuleCalcListItems modeling
            CMethod.FormatExpressText();

            //Get RuleCalcList
            RuleCalcListItemColl = new ObservableCollection<RuleCalcListItem>(CatItem.RuleCalcListItems);

            // BrushConverter is used here with the same colour value that isValidFormula uses for
            // a valid expression.
            Brush solidColor = (Brush)new BrushConverter().ConvertFromString("#439BED");
            //Fixing shared instances with others using
            ExpressionBorderColor = solidColor.CloneCurrentValue();

            // An empty watermark string is set rather than null, so the bound text shows nothing.
            DescriptionWatermark = "";
        }

        // Method to check whether the "CheckValidationCmd" can be executed
        private bool CanCheckValidation()
        {
            return true;
        }

        /// <summary>
        /// Create Blank RuleCalcListItem To Insert Into RuleCalcListItemColl
        /// </summary>
        /// <returns></returns>
        private RuleCalcListItem createBlancRuleItem()
        {
            // The first item opens with "(". Each later item reuses the previous item's
            // ParametersColl by reference, not as a copy, so checks made in one item's combo box
            // also show in the other.
            RuleCalcListItem blankRuleItem = new RuleCalcListItem();

            // if It isn't first item show checked rules if it was first show "(" bracket
            int count = RuleCalcListItemColl.Count;

            var list = new List<ParameterFilterView>();

            if (count == 0)
            {
                blankRuleItem.IsLeftBracket = true;
            }
            else
            {
                blankRuleItem.IsLeftBracket = false;

                // For show ComboBox items checked or unchecked rules
                RuleCalcListItem prevRuleItem = RuleCalcListItemColl[count - 1];

                // If the previous slot is null, the new item gets a fresh empty list.
                if (prevRuleItem != null)
                {
                    list = prevRuleItem.ParametersColl;
                }
            }

            blankRuleItem.ParametersColl = list;

            return blankRuleItem;

        }

        /// <summary>
        /// set RvtParametersMapingVM properties to default
        /// </summary>
        public void ClearFields()
        {
            // Every bound property is reset to null or zero so the next item starts empty.
            // IsExpandedRule and ExpressionFormulaForSaving keep their values.
            ParametersColl = null;
            RvtSelectedElmnt = null;
            EvaluateRes = null;
            EvaluateResNum = 0;
            EvaluateResPrice = null;
            EvaluateResPriceNum = 0;
            ExpressionFormula = null;
            TitleVal = null;
            ActionItem = null;
            CalculationUnitColl = null;
            CatItem = null;
            RuleCalcListItemColl = null;
            ExpressionBorderColor = null;
            DescriptionWatermark = null;
            ExpressionFormulaWithValues = null;
        }

        /// <summary>
        /// The formula is reloaded and then validated. The visible outcome is the border colour,
        /// because the return value of isValidFormula is ignored here.
        /// </summary>
        public void FillFormulaFields()
        {
            //Get Expression From Catalog Data
            ExpressionFormula = CMethod.FormatExpressText();

            EvaluateRes = CatItem.EvaluateFormula;

            // This runs after EvaluateRes is set, so a successful evaluation replaces the stored
            // catalogue result.
            isValidFormula();

        }

        /// <summary>
        /// Returns true and a blue border for a valid or empty formula, and false and a red border
        /// when evaluation gives an empty result.
        /// </summary>
        private bool isValidFormula()
        {
            string expreStr = ExpressionFormula;

            //empty expression is considred sa a valid formula
            if (expreStr == string.Empty)
            {
                ExpressionBorderColor = (Brush)new BrushConverter().ConvertFromString("#439BED");
                return true;
            }


            //To check and fix punctuation expressoin
            expreStr = CMethod.punctuationCheckForOneLine(expreStr);

            //decreatedParams gathering
            var coll = ParametersColl.Where(x => x.Type is not null && x.Type.Name == TCADCATCOM.PL.SharedVariables.DECREATED);

            var items = coll.Select(x => x.Name).ToList();

            var decreatedParams = ProjectList.GetSourceOrVirtualParamList(items);

            //Opreator Handling
            string res = CMethod.GetEvaluationForOneLine(expreStr, decreatedParams, ParametersColl.ToList(),
                EvaluateResPrice, "خملت");

            // An empty evaluation result counts as an invalid formula.
            if (res == string.Empty)
            {
                ExpressionBorderColor = (Brush)new BrushConverter().ConvertFromString("Red");
                return false;
            }

            //Prevent Dublicates change from referencing, to watching
            if (EvaluateRes != res)
            {
                // Both branches assign the same value, so the property always raises a change
                // notification, even when the result is unchanged.
                EvaluateRes = res;
            }
            else
            {
                EvaluateRes = res;
            }

            ExpressionBorderColor = (Brush)new BrushConverter().ConvertFromString("#439BED");
            return true;
        }

        private List<ParameterM> getUsingParameters()
        {
            // Returns null, not an empty list, when the formula is null or only whitespace.
            // Callers must check for null.
            List<ParameterM> parameterMs = null;

            if (ExpressionFormula is null)
            {
                return parameterMs;
            }

            if (ExpressionFormula.Trim().Count() == 0)
            {
                return parameterMs;
            }

            // Extraction is made against the current ParametersColl, so that collection must not
            // be null at this point.
            parameterMs = CMethod.CharacterExtracting(ExpressionFormula,
            ParametersColl.ToList());

            return parameterMs;
        }
        #endregion
    }
}
