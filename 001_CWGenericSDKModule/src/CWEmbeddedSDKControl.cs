/*
 * Lays out up to three child controls side by side inside a host control, each optionally paired
 * with a read-only control at the same position. SetControls records the controls and their extra
 * left offsets. A layout host calls SetLayout with column widths, or RefreshLayout calls it with
 * the requested widths and then asks the registered layout callback to lay out again. GetDimension
 * reports the requested widths and height back to the host, and OnRelease drops the callback.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CWGenericSDKModule
{
	/// <summary>
	/// this control helps to layout the three controls that belongs together,
	/// usually they are as follows: 1) a GUI LinkLabel, 2) One or more controls
	/// that show. either the current values, or ...
	/// </summary>
	public class CWEmbeddedSDKControl : CWBaseSDKControl, STDGUITYPELIBLib.ISTDGUIModuleLayout
	{
		/// <summary>
		/// Set by SetLayoutCallback and cleared by ReleaseLayout or OnRelease. RefreshLayout calls
		/// it only when it is present.
		/// </summary>
		private STDGUITYPELIBLib.ISTDGUIModuleLayoutCB	m_pModuleLayoutCB	=	null;

		private System.Windows.Forms.Control			_ctrlFst			=	null;
		private System.Windows.Forms.Control			_ctrlFstReadOnly	=	null;
		private int										_iXFstCtrlOffset	=	0;
		private System.Windows.Forms.Control			_ctrlSndReadOnly	=	null;
		private System.Windows.Forms.Control			_ctrlSnd			=	null;
		private int										_iXSndCtrlOffset	=	0;
		// TRD: third control for more complicated case
		private System.Windows.Forms.Control			_ctrlTrdReadOnly	=	null;
		private System.Windows.Forms.Control			_ctrlTrd			=	null;
		private int										_iXTrdCtrlOffset	=	0;
		/// <summary>
		/// Gap in pixels that SetLayout adds after the first and second columns, and that
		/// GetDimension adds to the value width.
		/// </summary>
		private int										_ciXCtrlSpacing		=	5;
		private int										_iRequestedFstCtrlWidth		=	0;
		private int										_iRequestedSndCtrlWidth		=	0;
		/// <summary>
		/// Default height of 23, reported through GetDimension until a caller changes
		/// RequestedTotalHeight.
		/// </summary>
		private int										_iRequestedTotalHeight		=	23;

		public CWEmbeddedSDKControl(): base()
		{
			// required call
			InitializeComponent();
		}

		public CWEmbeddedSDKControl(bool bConnectToLabelModule): base(bConnectToLabelModule)
		{
			// required call
			InitializeComponent();
		}

		/// <summary>
		/// Each shorter overload forwards to the nine-argument form, passing zero offsets and null
		/// for the controls it omits.
		/// </summary>
		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly)
		{
			SetControls(ctrlFst, ctrlFstReadOnly, 0, null, null, 0, null, null, 0);
		}

		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly, System.Windows.Forms.Control ctrlSnd, System.Windows.Forms.Control ctrlSndReadOnly)
		{
			SetControls(ctrlFst, ctrlFstReadOnly, 0, ctrlSnd, ctrlSndReadOnly, 0, null, null, 0);
		}

		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly, System.Windows.Forms.Control ctrlSnd, System.Windows.Forms.Control ctrlSndReadOnly, System.Windows.Forms.Control ctrlTrd, System.Windows.Forms.Control ctrlTrdReadOnly)
		{
			SetControls(ctrlFst, ctrlFstReadOnly, 0, ctrlSnd, ctrlSndReadOnly, 0, ctrlTrd, ctrlTrdReadOnly, 0);
		}

		/// <summary>
		/// iXFstCtrlOffset: how much distance(in addition to distance on left side of entire control)
		/// that should be inserted on left side of first control.
		/// </summary>
		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly, int iXFstCtrlOffset)
		{
			SetControls(ctrlFst, ctrlFstReadOnly, iXFstCtrlOffset, null, null, 0, null, null, 0);
		}

		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly, int iXFstCtrlOffset, System.Windows.Forms.Control ctrlSnd, System.Windows.Forms.Control ctrlSndReadOnly, int iXSndCtrlOffset)
		{
			SetControls(ctrlFst, ctrlFstReadOnly, iXFstCtrlOffset, ctrlSnd, ctrlSndReadOnly, iXSndCtrlOffset, null, null, 0);
		}

		public void SetControls(System.Windows.Forms.Control ctrlFst, System.Windows.Forms.Control ctrlFstReadOnly, int iXFstCtrlOffset, System.Windows.Forms.Control ctrlSnd, System.Windows.Forms.Control ctrlSndReadOnly, int iXSndCtrlOffset, System.Windows.Forms.Control ctrlTrd, System.Windows.Forms.Control ctrlTrdReadOnly, int iXTrdCtrlOffset)
		{
			// The read-only companions may all be null, but at least one main control is required.
			// Every field is overwritten, so a later call replaces the whole set.
			if (ctrlFst == null && ctrlSnd == null && ctrlTrd == null)
			{
				throw new Exception(string.Format("CWEmbeddedSDKControl doesn't make sense without referencing any control\n"));
			}
			_ctrlFst				=	ctrlFst;
			_ctrlFstReadOnly		=	ctrlFstReadOnly;
			_iXFstCtrlOffset		=	iXFstCtrlOffset;
			_ctrlSnd				=	ctrlSnd;
			_ctrlSndReadOnly		=	ctrlSndReadOnly;
			_iXSndCtrlOffset		=	iXSndCtrlOffset;
			// TRD
			_ctrlTrd				=	ctrlTrd;
			_ctrlTrdReadOnly		=	ctrlTrdReadOnly;
			_iXTrdCtrlOffset		=	iXTrdCtrlOffset;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	
		public int RequestedFstCtrlWidth
		{
			set
			{
				_iRequestedFstCtrlWidth	=	value;
			}
			get
			{
				return _iRequestedFstCtrlWidth;
			}
		}

		public int RequestedSndCtrlWidth
		{
			set
			{
				_iRequestedSndCtrlWidth	=	value;
			}
			get 
			{
				return _iRequestedSndCtrlWidth;
			}
		}

		public int RequestedTotalHeight
		{
			set
			{
				_iRequestedTotalHeight	=	value;
			}
			get
			{
				return _iRequestedTotalHeight;
			}
		}

		public void RefreshLayout()
		{
			((STDGUITYPELIBLib.ISTDGUIModuleLayout)this).SetLayout(RequestedFstCtrlWidth, RequestedSndCtrlWidth, 0);
			// SetLayout runs first with the requested first and second widths and a unit width of
			// 0. The callback, if any, then lets the host lay out again.
			if (m_pModuleLayoutCB != null)
			{
				m_pModuleLayoutCB.Layout();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			// Call base dispose, this will force invoking of Dispose on remaining controls
			base.Dispose( disposing );
		}

		protected override void OnInitialized()
		{
			base.OnInitialized ();
		}

		protected override void OnRelease()
		{
			// The host is told to release before the reference is cleared, and before the base
			// release runs.
			if (m_pModuleLayoutCB != null)
			{
				m_pModuleLayoutCB.ReleaseLayout();
				m_pModuleLayoutCB	=	null;
			}
			base.OnRelease();
		}

		// implementation of ISTDGUIModuleLayout
		// third control requested to identify state; 
		void STDGUITYPELIBLib.ISTDGUIModuleLayout.SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
		{
			// Example with label 100, value 80, unit 0, offsets 0 and a third control 16 wide: the
			// first control gets Left 0 and Width 100, and the total becomes 105. The second gets
			// Left 105 and Width 80, and the total becomes 190. The third gets Left 190, and the
			// final Width is 206.
			int	iTotalWidth	=	0;
			try
			{
				if (nLenLabel > 0)
				{
					if (_ctrlFst != null)
					{
						_ctrlFst.Left	=	iTotalWidth + _iXFstCtrlOffset;
						_ctrlFst.Width	=	nLenLabel;
					}
					if (_ctrlFstReadOnly != null)
					{
						// The read-only companion copies the main control's Left and Width, so
						// both sit in the same spot.
						_ctrlFstReadOnly.Left	=	_ctrlFst.Left;
						_ctrlFstReadOnly.Width	=	_ctrlFst.Width;
					}
					iTotalWidth		=	iTotalWidth + nLenLabel + _ciXCtrlSpacing;
				}
				if (nLenValue > 0)
				{
					if (_ctrlSnd != null)
					{
						_ctrlSnd.Left	=	iTotalWidth + _iXSndCtrlOffset;
						_ctrlSnd.Width	=	nLenValue;
					}
					if (_ctrlSndReadOnly != null)
					{
						_ctrlSndReadOnly.Left	=	_ctrlSnd.Left;
						_ctrlSndReadOnly.Width	=	_ctrlSnd.Width;
					}
					// The unit width is kept as empty space; no control is placed in it.
					iTotalWidth		=	iTotalWidth + nLenValue + nLenUnit + _ciXCtrlSpacing;
					if (_ctrlTrd != null)
					{
						// The third control keeps its own width and is positioned only when the
						// value column is laid out.
						_ctrlTrd.Left	=	iTotalWidth + _iXTrdCtrlOffset;
						iTotalWidth		+=	_ctrlTrd.Width;
					}
					if (_ctrlTrdReadOnly != null)
					{
						_ctrlTrdReadOnly.Left	=	_ctrlTrd.Left;
					}
				}
				// The host's width changes only when both columns were laid out; otherwise it
				// keeps its current width.
				if (nLenLabel > 0 && nLenValue > 0)
				{
					Width	=	iTotalWidth;
				}
			}
			catch (Exception e)
			{
				CWLog.Log(String.Format("exception: {0}", e.ToString()));
			}
		}

		void STDGUITYPELIBLib.ISTDGUIModuleLayout.SetLayoutCallback(STDGUITYPELIBLib.ISTDGUIModuleLayoutCB pModuleLayoutCB)
		{
			m_pModuleLayoutCB	=	pModuleLayoutCB;
		}

		void STDGUITYPELIBLib.ISTDGUIModuleLayout.GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
		{
			nLenLabel		=	_iRequestedFstCtrlWidth;
			// Spacing is added to the value width here, while RefreshLayout passes the bare
			// requested width to SetLayout.
			nLenValue		=	_iRequestedSndCtrlWidth + _ciXCtrlSpacing;
			nLenUnit		=	0;
			nHeight			=	_iRequestedTotalHeight;
		}

		void STDGUITYPELIBLib.ISTDGUIModuleLayout.ReleaseLayout()
		{
			// Clears the reference without calling back to the host, unlike OnRelease.
			m_pModuleLayoutCB	=	null;
		}

	}
}
