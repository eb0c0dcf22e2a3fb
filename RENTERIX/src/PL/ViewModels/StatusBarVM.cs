/*
 * Holds status-bar text and progress-bar state as notifying properties, and exposes commands that
 * write that state onto ParentViewModelDEK.StatusBarVM. When _dek_dispatcher is set, writes go
 * through it at Normal priority. UpdateProgressBar waits for them with Invoke, while the commands
 * queue them with BeginInvoke and return at once. Without a dispatcher, the commands write
 * directly on the calling thread and UpdateProgressBar does nothing. Showing or hiding progress
 * also sets CancelSearch, which is mirrored into a DecFilterVM parent, and calls onEnable on the
 * top menu through the MainTreeViewVM parent.
 */
using log4net;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Input;
using RENTERIX.PL.Services;

namespace RENTERIX.PL.ViewModels
{
	public class StatusBarVM : BaseVM
	{
		/// <summary>
		/// A single priority for every dispatcher call, so queued status updates run in the order
		/// they were issued.
		/// </summary>
		private const DispatcherPriority _priority = DispatcherPriority.Normal;
				
		#region Fields
		string _Message;
		/// <summary>
		/// replacement binding to StatusBar.Message
		/// </summary>
		public string Message {
		    get { 
		    	return _Message; 
		    }
		    set{ 
		    	_Message = value; 
		    	onPropertyChanged("Message"); 
		    }
		}

		private void onPropertyChanged(string fieldName)
		{
			OnPropertyChanged(fieldName);
		}
		
		bool _ProgressVis;
		public bool ProgressVis { 
			get { return _ProgressVis; }
		    set { _ProgressVis = value; 
		    	onPropertyChanged("ProgressVis");
		    }
		}
		/// <summary>
		/// Casting to MainTreeViewVM throws when the parent is another type, and a null parent
		/// throws on the TopMenuVM access. Either exception is logged at debug level, and the call
		/// then does nothing.
		/// </summary>
		void onEnableSearchTxt()
		{
			try
			{
				TopMenuVM mainWindow = ((MainTreeViewVM)this.ParentViewModelDEK).TopMenuVM as TopMenuVM;
				mainWindow?.onEnable();
			}
			catch (Exception e1){ 
				log.Debug(e1);
			}
		}
		string _ProgressMsg;
		public string ProgressMsg { 
			get { return _ProgressMsg; }
		    set { _ProgressMsg = value; 
		    	onPropertyChanged("ProgressMsg");    	
		    }
		}
		double _ProgressMax;
		public double ProgressMax { 
			get { return _ProgressMax; }
		    set { _ProgressMax = value; 
		    	onPropertyChanged("ProgressMax");	    	
		    }
		}
		double _ProgressVal;
		public double ProgressVal { 
			get { return _ProgressVal; }
		    set { _ProgressVal = value; 
		    	onPropertyChanged("ProgressVal");	    	
		    }
		}
		private bool cancelSearch;
		public bool CancelSearch { get => cancelSearch;
			set {
				cancelSearch = value; 				
				// Copies the flag into the parent's cancelSearch field only when the parent is a
				// DecFilterVM; for any other parent, or a null one, only the local field changes,
				// and no change notification is raised either way.
				DecFilterVM composite = this.ParentViewModelDEK as DecFilterVM;
				if (composite is DecFilterVM)
				{
					composite.cancelSearch = value; 
				}
			} 
		}
		
		/// <summary>
		/// Starts true, so a bar shown before this is set is indeterminate.
		/// </summary>
		bool _ProgressIsInterminet = true;
		public bool ProgressIsInterminet { 
			get { return _ProgressIsInterminet; }
		    set { _ProgressIsInterminet = value; 
		    	onPropertyChanged("ProgressIsInterminet");
		    }
		}
		
		/// <summary>
		/// Invoke runs the assignments on the dispatcher's thread and waits for them, so the values
		/// are in place when this returns. With the defaults, UpdateProgressBar("Loading", true)
		/// shows an indeterminate bar with max and value both 0.
		/// </summary>
		public void UpdateProgressBar(string msg, bool show, bool progressIsCanceled = false, bool isInterminet = true, double max = 0, double val = 0)
		{
			if (this._dek_dispatcher != null)
			{
				this._dek_dispatcher.Invoke(
					delegate
					{
						ParentViewModelDEK.StatusBarVM.ProgressMsg = msg;
						ParentViewModelDEK.StatusBarVM.ProgressVis = show;
						ParentViewModelDEK.StatusBarVM.ProgressIsInterminet = isInterminet;
						ParentViewModelDEK.StatusBarVM.ProgressMax = max;
						ParentViewModelDEK.StatusBarVM.ProgressVal = val;
					},
					_priority);
			}
		}
		#endregion		
		
		public StatusBarVM()
		{
			// Both texts start at the waiting message before any command can change them.
			this.Message = Current_CAT.WaitForStart;
			this.ProgressMsg = Current_CAT.WaitForStart;
			_initCommands();
		}
		
		public RelayCommand<string> SetMsgCmd { get; private set; }
		public RelayCommand<bool> ShowProgressCmd { get; private set; }
		public RelayCommand<string> SetProgressMsgCmd { get; private set; }
		public RelayCommand<List<object>> SetProgressCmd { get; private set; }
		public RelayCommand CancelSearchCmd { get; private set; }
		
		#region Команды
		private void _initCommands()
		{
			SetMsgCmd = new RelayCommand<string>(msg => OnSetMsg(msg), msg => CanSetMsg());
			ShowProgressCmd = new RelayCommand<bool>(flag => OnShowProgress(flag), flag => CanShowProgress());
			SetProgressMsgCmd = new RelayCommand<string>(msg => OnSetProgressMsg(msg), msg => CanSetProgressMsg());
			SetProgressCmd = new RelayCommand<List<object>>(args => OnSetProgress(args), args => CanSetProgress() && _isValidSetProgressCmdArgs(args));
			CancelSearchCmd = new RelayCommand(() => OnCancelSearch(), () => CanCancelSearch());
		}		
		private void OnSetMsg(string msg)
		{
			if (this._dek_dispatcher != null)
			{
				// BeginInvoke queues the assignment and returns at once; the message is applied
				// later on the dispatcher's thread.
				this._dek_dispatcher.BeginInvoke(
					new Action<string>(message =>
					{
						ParentViewModelDEK.StatusBarVM.Message = message;
					}),
					_priority, msg);
			}
			else
			{
				// Direct write on the caller's thread; a failure such as a null parent is logged
				// rather than thrown.
				try
				{
					ParentViewModelDEK.StatusBarVM.Message = msg;
				}
				catch (Exception e1)
				{
					log.Debug(e1);
				}
			}
		}
		private bool CanSetMsg() { return true; }
		/// <summary>
		/// Showing makes the bar visible and indeterminate and clears CancelSearch; hiding does the
		/// reverse. For example, isShow=false gives ProgressVis=false, ProgressIsInterminet=false
		/// and CancelSearch=true.
		/// </summary>
		private void OnShowProgress(bool isShow)
		{
			if (this._dek_dispatcher != null)
			{
				this._dek_dispatcher.BeginInvoke(
					new Action<bool>(flag =>
					{
						ParentViewModelDEK.StatusBarVM.ProgressVis = flag;
						ParentViewModelDEK.StatusBarVM.ProgressIsInterminet = flag;
						ParentViewModelDEK.StatusBarVM.CancelSearch = !flag;
						onEnableSearchTxt();
					}),
					_priority, isShow);
			}
			else
			{
				ParentViewModelDEK.StatusBarVM.ProgressVis = isShow;
				ParentViewModelDEK.StatusBarVM.CancelSearch = !isShow;
				ParentViewModelDEK.StatusBarVM.ProgressIsInterminet = isShow;

				onEnableSearchTxt();
			}
		}
		private bool CanShowProgress() { return true; }
		private void OnSetProgressMsg(string msg)
		{
			if (this._dek_dispatcher != null)
			{
				this._dek_dispatcher.BeginInvoke(
					new Action<string>(message =>
					{
						ParentViewModelDEK.StatusBarVM.ProgressMsg = message;
					}),
					_priority, msg);
			}
			else
			{
				ParentViewModelDEK.StatusBarVM.ProgressMsg = msg;
			}
		}		
		private bool CanSetProgressMsg() { return true; }
		/// <summary>
		/// The args layout is {max, value, message}: {100, 25, "Loading"} gives ProgressMax 100,
		/// ProgressVal 25 and that message, with the ints widened to double on assignment.
		/// </summary>
		private void OnSetProgress(List<object> args)
		{
			if (this._dek_dispatcher != null)
			{
				this._dek_dispatcher.BeginInvoke(
					new Action<int, int, string>((max, val, message) =>
					{
						ParentViewModelDEK.StatusBarVM.ProgressVal = val;
						ParentViewModelDEK.StatusBarVM.ProgressMax = max;
						ParentViewModelDEK.StatusBarVM.ProgressMsg = message;
					}),
					_priority, (int)args[0], (int)args[1], (string)args[2]);
			}
			else
			{
				ParentViewModelDEK.StatusBarVM.ProgressVal = (int)args[1];
				ParentViewModelDEK.StatusBarVM.ProgressMax = (int)args[0];
				ParentViewModelDEK.StatusBarVM.ProgressMsg = (((string)args[2]));
			}
		}
		private bool CanSetProgress() { return true; }
		private bool _isValidSetProgressCmdArgs(List<object> args)
		{
			// CanExecute gate for SetProgressCmd: it needs at least three items, with boxed ints
			// in the first two. The third is cast to string, so it must hold a string or null.
			return (args != null) && (args.Count >= 3) && _isInt(args[0]) && _isInt(args[1]);
		}
		/// <summary>
		/// Only a boxed int passes; 100L or 100.0 fails, which keeps SetProgressCmd disabled.
		/// </summary>
		private bool _isInt(object obj) { return obj is int; }

		private void OnCancelSearch()
		{
			// Goes through the parent's status bar, so the CancelSearch setter of that instance
			// runs, including its DecFilterVM mirroring.
			ParentViewModelDEK.StatusBarVM.CancelSearch = true;
		}
		private bool CanCancelSearch() { return true; }
		#endregion
	}
}
