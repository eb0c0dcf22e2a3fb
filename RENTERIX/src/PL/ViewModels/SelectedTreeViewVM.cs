/*
 * Backs a dialog showing a tree of SelectedTreeViewItemM nodes built from the object[] rows in
 * ListElementsForDelete. Setting SearchCriteriaSelected rebuilds the root collection through
 * _getListFromListElementsForDelete, either filtered by the lowercased text or unfiltered when the
 * text is empty. Setting ExpandTree walks every descendant of each root and copies the flag into
 * IsExpanded. The commands are created once, in the constructor. showSelectedTreeItem recurses
 * over checked branches, collecting the first slot of each node's check array into a shared list
 * of longs, and asks the user whether to stop once a cap is reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using RENTERIX.PL.Models;
using RENTERIX.PL.Views;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Threading;
using log4net;
using CommunityToolkit.Mvvm.Input;
using TCADCATCOM.Models;
using RENTERIX.PL.DecParameters;
using TCADCATCOM.Services;
using Autodesk.Revit.Attributes;

namespace RENTERIX.PL.ViewModels
{
	public class SelectedTreeViewVM : BaseDialogVM
	{
		/// <summary>
		/// Root nodes shown in the tree; every search replaces the whole collection, and each
		/// replacement raises one change notification so the view rebinds.
		/// </summary>
		ObservableCollection<SelectedTreeViewItemM> _selectedTreeViewItemMs;
		public ObservableCollection<SelectedTreeViewItemM> SelectedTreeViewItemMs {
			get => _selectedTreeViewItemMs;
			set
			{
				_selectedTreeViewItemMs = value;
				OnPropertyChanged(nameof(SelectedTreeViewItemMs));
			}
		}
		
		/// <summary>
		/// Source rows from which the search setter rebuilds the tree each time.
		/// </summary>
		List<object[]> _listElementsForDelete;
		public List<object[]> ListElementsForDelete
		{
			get => _listElementsForDelete;
			set
			{
				_listElementsForDelete = value;
				OnPropertyChanged(nameof(ListElementsForDelete));
			}
		}

		bool expandTree = false;
		/// <summary>
		/// Setting the flag pushes it at once to every descendant node.
		/// </summary>
		public bool ExpandTree { get => expandTree;
			set { 
				expandTree = value;
				this.doExpandTree();
			} 
		}

		public SelectedTreeViewVM(UIApplication uiapp) : base(uiapp)
		{
			_initCommands();
		}
		
		/// <summary>
		/// Iterative depth-first walk with a stack per root: each popped node's children get
		/// IsExpanded set and are then pushed, so nodes at any depth are reached without recursion,
		/// while the roots keep their own IsExpanded. Requires SelectedTreeViewItemMs to be
		/// non-null.
		/// </summary>
		private void doExpandTree()
		{
			for (int j = 0; j < SelectedTreeViewItemMs.Count; j++)
			{
				SelectedTreeViewItemM tr1 = SelectedTreeViewItemMs[j];
				Stack<SelectedTreeViewItemM> stack = new Stack<SelectedTreeViewItemM>();
				stack.Push(tr1);
				while (stack.Count > 0)
				{
					SelectedTreeViewItemM semt = stack.Pop();
					foreach (SelectedTreeViewItemM s1 in semt.TreeViewItems)
					{
						s1.IsExpanded = this.expandTree;
						stack.Push(s1);
					}
				}
			}
		}

		string _catalogUid;
		public string CatalogUid { get => _catalogUid; set => _catalogUid = value;}
		
		#region Validations
		string _searchCriteria;
		public string SearchCriteriaSelected
		{
			get
			{
				return _searchCriteria;
			}
			set
			{
				_searchCriteria = value;
				if (string.IsNullOrEmpty(value))
				{
					// return all element for serch=null
					SelectedTreeViewItemMs = new ObservableCollection<SelectedTreeViewItemM>(this._getListFromListElementsForDelete(ListElementsForDelete, null));
					return;
				}
				// The filter receives lowercase text; for example "Wall" is passed on as "wall".
				UseSearchCriteria(value.ToLower());
			}
		}
		
		private void UseSearchCriteria(string searchCriteria)
		{
			List<SelectedTreeViewItemM> selectedTreeViewItemMs = new List<SelectedTreeViewItemM>();		
			selectedTreeViewItemMs = this._getListFromListElementsForDelete(ListElementsForDelete, searchCriteria);			
			SelectedTreeViewItemMs = new ObservableCollection<SelectedTreeViewItemM>(selectedTreeViewItemMs);
		}
		#endregion
		public double BrowserFontSize {
			get
			{		
				// Read from the application resources on every get, with no change notification;
				// FindResource throws if the key is missing, and the unboxing cast requires the
				// resource to be stored as a double.
				return (double)Application.Current.FindResource(Resources_CAT.Keys.FONT_SIZE);
			}
		}

		SelectedTreeViewItemM _selectedTreeViewItemM;
		public SelectedTreeViewItemM SelectedTreeViewItemM
		{
			get=> _selectedTreeViewItemM;
			set
			{
				_selectedTreeViewItemM = value;
				OnPropertyChanged(nameof(SelectedTreeViewItemM));
			}	
		}
		public RelayCommand CalculateItemsCmd { get; private set; }

		public RelayCommand<object> OpenParameterMapingCmd { get; private set; }

		public RelayCommand ExpandTreeCmd { get; private set; }

		public RelayCommand ShowSelectedRvtItemsCmd { get; private set; }

		public RelayCommand CloseCurrentViewCmd { get; private set; }

		#region Команды
		private void _initCommands()
		{
			CloseCurrentViewCmd = new RelayCommand(() => OnCloseCurrentView(), () => CanCloseCurrentView());
			CalculateItemsCmd = new RelayCommand(() => OnCalculateItems(), () => CanCalculateItems());
			OpenParameterMapingCmd = new RelayCommand<object>(param => OnOpenParameterMaping(param), param => CanOpenParameterMaping());
			ExpandTreeCmd = new RelayCommand(() => OnExpandTree(), () => CanExpandTree());
			ShowSelectedRvtItemsCmd = new RelayCommand(() => OnShowSelectedRvtItems(), () => CanShowSelectedRvtItems());
		}
		private void OnCloseCurrentView() { }
		private bool CanCloseCurrentView() { return true; }
		private void OnCalculateItems() { }
		private bool CanCalculateItems() { return true; }
		private void OnOpenParameterMaping(object param) { }
		private bool CanOpenParameterMaping() { return true; }
		private void OnExpandTree() { }
		private bool CanExpandTree() { return true; }
		
		/// <summary>
		/// Starts as the base tooltip text; updateToolTip later appends the merged parameter text
		/// in parentheses.
		/// </summary>
		string toolTipShowSelectedBtn = Current_CAT.S_DEK_TOOLTIP_GOTO_REVIT;
		public string ToolTipShowSelectedBtn { get => toolTipShowSelectedBtn;
			set {
				toolTipShowSelectedBtn = value; 
			} 
		}

		SelectedTreeViewItemM forShow = null;
		/// <summary>
		/// Поиск и "показ" выбранных элементов
		/// </summary>
		public SelectedTreeViewItemM ForShow {
			get => forShow;
			set { forShow = value; } 
		}
		private void OnShowSelectedRvtItems()
		{
		}
		/// <summary>
		/// Recursive collector. Only nodes whose CntOfCheckEl is above zero are processed. A node
		/// with no Parent acts as a container, and only its children are visited. Any other node
		/// contributes only when IsChecked is true. elIntIds is the same list at every recursion
		/// level.
		/// </summary>
		private void showSelectedTreeItem(SelectedTreeViewItemM forShow, ref List<long> elIntIds)
		{
			if ((forShow != null) && (forShow.CntOfCheckEl > 0))
			{
				if (forShow.Parent == null) // Есть только дети
				{
					foreach (SelectedTreeViewItemM tvim in forShow.TreeViewItems)
					{						
						this.showSelectedTreeItem(tvim, ref elIntIds);
						// Once the count reaches MAX_ELEMENT_IN_LIST, the user is asked after each
						// further child. Yes stops the loop over this node's remaining children.
						// No keeps collecting, and the question repeats after the next child.
						if (elIntIds.Count >= MainSelectedTreeViewItemM.MAX_ELEMENT_IN_LIST)
						{
							if (MessageBox.Show(ODataSelect_CAT.GetMessageToSelectRevit(MainSelectedTreeViewItemM.MAX_ELEMENT_IN_LIST),
						                    LocalWindsHelper_CAT.AppName, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
							{
								break;
							}
						}
					}
				}
				else
				{
					if (forShow.IsChecked == true)
					{						
						// Split treats '-' and '>' each as a separator and drops empty pieces, so
						// "A->B" yields {"A","B"}. A path that reduces to the single
						// DEKORSK_STRING piece marks a grouping node, and its children are
						// collected instead of the node itself.
						string[] strings = forShow.Path.Split("->".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						if ((strings.Length == 1) && strings[0].Equals(MainSelectedTreeViewItemM.DEKORSK_STRING))
						{
							foreach (SelectedTreeViewItemM tvim in forShow.TreeViewItems)
							{
								// element for selected
								object[] ooo = tvim.GetOooForCheck();
								// Children whose GetOooForCheck returns null are skipped; for the
								// rest, the first array slot is converted to a long.
								if (ooo != null)
								{
									elIntIds.Add(MainSelectedTreeViewItemM._getIntegerFromObjectLong(ooo[0]));									
								}
							}
						}
						else
						{
							// element for selected
							object[] ooo = forShow.GetOooForCheck();
							if (ooo != null)
							{
								elIntIds.Add(MainSelectedTreeViewItemM._getIntegerFromObjectLong(ooo[0]));
							}
						}
					}
				}
			}
		}

		private void updateToolTip() {
			// Produces "<base tooltip> (<merged text>)", where Merge receives "_" followed by the
			// current language value.
			ToolTipShowSelectedBtn = Current_CAT.S_DEK_TOOLTIP_GOTO_REVIT + " ("+ OData_CAT.DecParameters.Merge("_"+Current_CAT.LANG)  +")";
		}

		private bool CanShowSelectedRvtItems() { return true; }
		#endregion
	}
}
