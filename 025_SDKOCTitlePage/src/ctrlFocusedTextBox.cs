using System.Windows.Forms;

namespace SDKOCTitlePage
{
	/// <summary>
	/// TextBox, die Tab und einige Tasten zur Cursorsteuerung selbst behandelt.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlFocusedTextBox : System.Windows.Forms.TextBox
	{
		const int WM_KEYDOWN		= 0x100;
		const int WM_KILLFOCUS		= 0x08;
		const int WM_GETDLGCODE		= 0x0087;

		public ctrlFocusedTextBox()
		{
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);
		}

		#region OnFocusLost Event
		public delegate void delOnFocusLost(object sender);
		public event delOnFocusLost OnFocusLost;

		private void raiseFocusEvent()
		{
			if (OnFocusLost != null)
			{
				OnFocusLost(this);
			}
		}
		#endregion

		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			bool processed = false;
			if (msg.Msg == WM_KEYDOWN)	
			{//some key was pressed
				char keyEvent = (char)(int)msg.WParam;
				if(keyEvent == '\t') //Tab was pressed
				{
					raiseFocusEvent();
					processed = true;
				}
				
				if (
					(keyEvent == '&' ||
					 keyEvent == '(' ||
					keyEvent == '%' ||
					keyEvent == '\'')
				   )
				{
					//we dont want text not be moved outside of the textbox	
					int selStart = SelectionStart;
					if(Control.ModifierKeys == Keys.Control)
					{
						if(keyEvent == '(') //ctrl+4 
						{
							Select(this.TextLength,0); //select before mark 
						}
						if(keyEvent == '&') //ctrl+6
						{
							Select(0,0);//select mark 
						}
						if(keyEvent == '%') //ctrl+5
						{
							Select(selStart,-1);//select mark and selct befor
						}
						else if(keyEvent == '\'') //ctrl+7
						{
							Select(selStart,1);//select mark and selct after
						}
					}
					else if(Control.ModifierKeys == Keys.Shift)
					{
						if(keyEvent == '(') //shift+4 
						{
							SelectAll(); //select before mark 
						}
						if(keyEvent == '&') //shift+6
						{
							Select(0,0);//select mark 
						}
						if(keyEvent == '%') //shift+5
						{
							Select(selStart,-1);//select mark and selct befor
						}
						else if(keyEvent == '\'') //shift+7
						{
							Select(selStart,1);//select mark and selct after
						}
					}
					else 
					{
						if(selStart>0 && keyEvent == '%') //5 is pressed
						{
							selStart -=1;
						}				
						if(selStart<TextLength && keyEvent == '\'') //7 is pressed
						{
							selStart +=1;
						}
						Select(selStart,0);
					}
					processed = true;

				}
			}

			if (!processed)
			{
				processed = base.PreProcessMessage(ref msg);
			}

			return processed;
			
		}	           
	}
}
