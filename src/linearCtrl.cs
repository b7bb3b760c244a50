/*
 * A WinForms user control for viewing and editing linear mapping of one or two analog input
 * channels, where a source range a..b maps to a target range c..d on the device reached through
 * CIO. The constructor reads the device's enable flag and each channel's a, b, c, d through
 * AIProtocol into the checkbox and text boxes. The checkbox sends the enable flag, and the button
 * sends the edited ranges and then reads everything back. The owner calls UpdateLinearMap with new
 * channel type codes; after the first call, a channel whose type changed gets its boxes reset to
 * that type's full range and the ranges are resent. The activated flag keeps the checkbox handler
 * from echoing values that the code itself writes into the checkbox.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace LANNOTRA
{
	public class LinearCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Name and version of the executing assembly, filled in by the constructor before the
		/// controls are built.
		/// </summary>
		public string assemName = String.Empty;
		public string assemVer = String.Empty;
		public string protoVer = String.Empty;

		/// <summary>
		/// Device link passed to every AIProtocol call; its module supplies the ID, the channel
		/// count aiCh and the autoConfig flag that this control reads.
		/// </summary>
		private CIO gIO;
		/// <summary>
		/// True until the first UpdateLinearMap call ends; during that call types are only recorded
		/// and never compared, so nothing is reset or sent.
		/// </summary>
		private bool firstLoop = true;
		/// <summary>
		/// Clamp limits indexed [channel, type code]. The first index has slots for channels 0 and
		/// 1 only, and the second covers every byte type code. Entries stay 0 until UpdateLinearMap
		/// stores limits for that channel and type; until then UpdateLinear clamps nothing.
		/// </summary>
		private float[,] rangeL = new float[2,256];
        /// <summary>
        /// Upper limit for each slot of rangeL; both are written together, so a slot holds either 0
        /// and 0 or a symmetric pair such as -2.5 and 2.5.
        /// </summary>
        private float[,] rangeH = new float[2,256];

		/// <summary>
		/// The constructor's ifOffline argument, used only with gIO.isOffline to decide whether
		/// autoConfig locks the controls.
		/// </summary>
		private bool OffLineFlag;
		/// <summary>
		/// False while GetLinearEnable writes ckLinearMap.Checked, so the CheckStateChanged handler
		/// does not send that programmatic change back to the device.
		/// </summary>
		private bool activated;
		/// <summary>
		/// Last enable state read from the device, which decides whether the config button is
		/// enabled. A failed read leaves the previous value, false at start.
		/// </summary>
		private bool enableLinearMap;
		/// <summary>
		/// The caller's array itself, since assigning an array copies only the reference;
		/// UpdateLinearMap overwrites its entries, so the caller sees the new types.
		/// </summary>
		private byte[] channelTypeCode;
		/// <summary>
		/// Channel 1 labels and boxes, shown only when the module ID is exactly "87016"; any
		/// channel index above 0 reads and writes these boxes.
		/// </summary>
		private System.Windows.Forms.Label lbLinearCh1;
		private System.Windows.Forms.TextBox txtSourceLow1;
		private System.Windows.Forms.TextBox txtSourceHigh1;
		private System.Windows.Forms.TextBox txtTargetLow1;
		private System.Windows.Forms.TextBox txtTargetHigh1;
		private System.Windows.Forms.Label lbTgtHigh1;
		private System.Windows.Forms.Label lbTgtLow1;
		private System.Windows.Forms.Label lbSrcHigh1;
		private System.Windows.Forms.Label lbSrcLow1;
		/// <summary>
		/// Also used by UpdateLinearMap to show the allowed source range after a type change.
		/// </summary>
		private System.Windows.Forms.Label lbLinearCh0;
		private System.Windows.Forms.Button btnConfigLinear;
		private System.Windows.Forms.CheckBox ckLinearMap;
		private System.Windows.Forms.TextBox txtSourceLow0;
		private System.Windows.Forms.TextBox txtSourceHigh0;
		private System.Windows.Forms.TextBox txtTargetLow0;
		private System.Windows.Forms.TextBox txtTargetHigh0;
		private System.Windows.Forms.Label lbTgtHigh0;
		private System.Windows.Forms.Label lbTgtLow0;
		private System.Windows.Forms.Label lbSrcHigh0;
		private System.Windows.Forms.Label lbSrcLow0;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Order matters here: gIO must be set before the module check, and GetLinearEnable must run
	/// after InitializeComponent so that its write to Checked happens while activated is false.
	/// </summary>
	public LinearCtrl(CIO io, bool ifOffline, byte[] chTypeCode)
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			AssemblyName myAssemblyName = myAssembly.GetName();
			assemName = myAssemblyName.Name;
			assemVer = myAssemblyName.Version.ToString();
			
			InitializeComponent();
			gIO = io;

			// Only this check requires the ID to equal "87016" exactly; UpdateLinear and
			// UpdateLinearMap accept any ID that contains it.
			if ( gIO.module.ID == "87016" )
			{
				this.lbLinearCh1.Visible = true;
				this.lbSrcLow1.Visible = true;
				this.lbSrcHigh1.Visible = true;
				this.lbTgtLow1.Visible = true;
				this.lbTgtHigh1.Visible = true;

				this.txtSourceLow1.Visible = true;
				this.txtSourceHigh1.Visible = true;
				this.txtTargetLow1.Visible = true;
				this.txtTargetHigh1.Visible = true;
			}
			else
			{
				this.lbLinearCh1.Visible = false;
				this.lbSrcLow1.Visible = false;
				this.lbSrcHigh1.Visible = false;
				this.lbTgtLow1.Visible = false;
				this.lbTgtHigh1.Visible = false;
				
				this.txtSourceLow1.Visible = false;
				this.txtSourceHigh1.Visible = false;
				this.txtTargetLow1.Visible = false;
				this.txtTargetHigh1.Visible = false;
			}

            OffLineFlag = ifOffline;
            channelTypeCode = chTypeCode;


            // Enable state is read first, then each channel's a, b, c, d; a failed read leaves the
            // designer defaults in place.
            GetLinearEnable();
            GetLinearConfig();

			// Comes after GetLinearEnable because that method sets btnConfigLinear.Enabled;
			// running the lock first would let that write undo it. The lock applies only when the
			// module configures itself and neither offline flag is set.
			if(gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline)
			{
				ckLinearMap.Enabled = false;
				btnConfigLinear.Enabled = false;
			}
		}

		/// <summary>
		/// Sends the boxes to the device, then reads the enable flag and config back, so after a
		/// click the boxes show what the device holds, including any swap or clamp done by
		/// UpdateLinear.
		/// </summary>
		private void btnConfigLinear_Click(object sender, System.EventArgs e)
		{
			UpdateLinear();

            GetLinearEnable();
            GetLinearConfig();
		}
		/// <summary>
		/// For each channel below aiCh this orders the source bounds, clamps them to the stored
		/// limits for the channel's type and sends a, b, c, d with SetLinearMapConfig. The returned
		/// status is not checked here; the read-back in the click handler shows the outcome.
		/// </summary>
		private void UpdateLinear()
		{
			short type = 0;
			CmdDebug cmdDebug;

			// Sends only when mapping is enabled in the checkbox or the link is offline; otherwise
			// the boxes are left untouched.
			if ( ckLinearMap.Checked || gIO.isOffline )
			{
				for( short i=0; i<gIO.module.aiCh; i++ )
				{
					// Type code selects the rangeL/rangeH slot: a module containing "87016" uses
					// each channel's own code, any other module uses gIO.TT for every channel.
					if ( gIO.module.ID.IndexOf("87016") >= 0 )
					{
						type = this.channelTypeCode[i];
					}
					else
					{
						type = gIO.TT;
					}
					// Channel 0 uses the channel 0 boxes; every other index falls into the else
					// branch and uses the channel 1 boxes.
					if ( i == 0 )
					{
						if ( Utility.Str2Float(txtSourceLow0.Text) > Utility.Str2Float(txtSourceHigh0.Text) )
						{
							string temp = txtSourceLow0.Text;
							txtSourceLow0.Text  = txtSourceHigh0.Text;
							txtSourceHigh0.Text = temp;
						}
						// Swapping comes before clamping so each bound is checked against the
						// right limit. With limits [-2.5, 2.5], low "5" and high "-3" become -3
						// and 5, then clamp to -2.5 and 2.5. Only the source values are clamped;
						// target values are sent as typed. Limits not yet stored clamp nothing.
						if ( rangeL[i, type] < rangeH[i, type] && Utility.Str2Float(txtSourceLow0.Text) < rangeL[i, type] )
						{
							txtSourceLow0.Text = rangeL[i, type].ToString();
						}
						if ( rangeL[i, type] < rangeH[i, type] && Utility.Str2Float(txtSourceHigh0.Text) > rangeH[i, type] )
						{
							txtSourceHigh0.Text = rangeH[i, type].ToString();
						}
						// The CmdDebug label carries the command name and channel number, such as
						// SetLinearMapConfig_0, and is passed by ref to the protocol call.
						cmdDebug = new CmdDebug( "SetLinearMapConfig_" + i.ToString() );
						AIProtocol.SetLinearMapConfig(gIO, ref cmdDebug, type, i,
							Utility.Str2Float(txtSourceLow0.Text),
							Utility.Str2Float(txtSourceHigh0.Text),
							Utility.Str2Float(txtTargetLow0.Text),
							Utility.Str2Float(txtTargetHigh0.Text));
					}
					else
					{
						// Same swap, clamp and send as for channel 0, applied to the channel 1
						// boxes.
						if ( Utility.Str2Float(txtSourceLow1.Text) > Utility.Str2Float(txtSourceHigh1.Text) )
						{
							string temp = txtSourceLow1.Text;
							txtSourceLow1.Text  = txtSourceHigh1.Text;
							txtSourceHigh1.Text = temp;
						}
						if ( rangeL[i, type] < rangeH[i, type] && Utility.Str2Float(txtSourceLow1.Text) < rangeL[i, type] )
						{
							txtSourceLow1.Text = rangeL[i, type].ToString();
						}
						if ( rangeL[i, type] < rangeH[i, type] && Utility.Str2Float(txtSourceHigh1.Text) > rangeH[i, type] )
						{
							txtSourceHigh1.Text = rangeH[i, type].ToString();
						}
						cmdDebug = new CmdDebug( "SetLinearMapConfig_" + i.ToString() );
						AIProtocol.SetLinearMapConfig(gIO, ref cmdDebug, type, i,
							Utility.Str2Float(txtSourceLow1.Text),
							Utility.Str2Float(txtSourceHigh1.Text),
							Utility.Str2Float(txtTargetLow1.Text),
							Utility.Str2Float(txtTargetHigh1.Text));
					}
				}
			}
		}

		/// <summary>
		/// Sends 0x01 or 0x00 to the device when the user toggles the checkbox; while activated is
		/// false this does nothing, which covers the constructor and writes from GetLinearEnable.
		/// </summary>
		private void ckLinearMap_CheckStateChanged(object sender, System.EventArgs e)
		{
			if ( activated )
			{
				short result = 0;
				CmdDebug cmdDebug = new CmdDebug( "SetLinearModeStatus" );
				if ( ckLinearMap.Checked )
				{
					result = AIProtocol.SetLinearModeStatus(gIO, ref cmdDebug, 0x01);
				}
				else
				{
					result = AIProtocol.SetLinearModeStatus(gIO, ref cmdDebug, 0x00);
				}
				// On success the state is read back so the checkbox and the button follow the
				// device; on failure the checkbox keeps the user's choice and the button stays as
				// it was.
				if ( result == 0 )
				{
					GetLinearEnable();
				}
			}
		}
	
		/// <summary>
		/// Reads the device's linear mode flag into the checkbox and enableLinearMap. Only a value
		/// of 1 counts as enabled, so any other value clears the checkbox.
		/// </summary>
		private void GetLinearEnable()
		{
			activated = false;
			
			CmdDebug cmdDebug = new CmdDebug( "GetLinearMode" );
			short value = 0;
			short result = AIProtocol.GetLinearModeStatus(gIO, ref cmdDebug, ref value);
			// A failed read leaves the checkbox unchanged, and the button then follows the
			// previous enableLinearMap.
			if ( result == 0 )
			{
				if ( value == 1 )
				{
					ckLinearMap.Checked = true;
					enableLinearMap = true;
				}
				else
				{
					enableLinearMap = false;
					ckLinearMap.Checked = false;
				}
			}
			// Runs even after a failed read, so the button always ends up matching
			// enableLinearMap.
			btnConfigLinear.Enabled = enableLinearMap;
			// Set again only after the checkbox write, so user clicks made later are sent to the
			// device.
			activated = true;
		}

		/// <summary>
		/// Reads a, b, c, d for each channel below aiCh and writes them into that channel's boxes.
		/// A channel whose read fails keeps its current text.
		/// </summary>
		private void GetLinearConfig()
		{
			float a = 0;
			float b = 0;
			float c = 0;
			float d = 0;
			CmdDebug cmdDebug;
			short result = 0;

			for (short i=0; i<gIO.module.aiCh; i++)
			{
				cmdDebug = new CmdDebug( "GetLinearConfig_" + i.ToString() );
				result = AIProtocol.GetLinearMapConfig(gIO, ref cmdDebug, i, ref a, ref b, ref c, ref d );
				if ( result == 0 )
				{
					if ( i == 0 )
					{
						// Protocol 0 formats through Utility.Float2Str with arguments 3 and 3;
						// other protocols use the float's default ToString.
						if ( gIO.useProtocol == 0 )
						{
							txtSourceLow0.Text  = Utility.Float2Str( a, 3, 3);
							txtSourceHigh0.Text = Utility.Float2Str( b, 3, 3);
							txtTargetLow0.Text  = Utility.Float2Str( c, 3, 3);
							txtTargetHigh0.Text = Utility.Float2Str( d, 3, 3);
						}
						else
						{
							txtSourceLow0.Text  = a.ToString();
							txtSourceHigh0.Text = b.ToString();
							txtTargetLow0.Text  = c.ToString();
							txtTargetHigh0.Text = d.ToString();
						}
					}
					else
					{
						if ( gIO.useProtocol == 0 )
						{
							txtSourceLow1.Text  = Utility.Float2Str( a, 3, 3);
							txtSourceHigh1.Text = Utility.Float2Str( b, 3, 3);
							txtTargetLow1.Text  = Utility.Float2Str( c, 3, 3);
							txtTargetHigh1.Text = Utility.Float2Str( d, 3, 3);
						}
						else
						{
							txtSourceLow1.Text  = a.ToString();
							txtSourceHigh1.Text = b.ToString();
							txtTargetLow1.Text  = c.ToString();
							txtTargetHigh1.Text = d.ToString();
						}
					}
				}
			}
		}//GetLinearConfig

		/// <summary>
		/// Called by the owner with fresh type codes, one per channel for 87016 modules and
		/// otherwise only chType[0]. It updates limits and boxes for changed types, stores the new
		/// codes, and if any code changed resends the ranges once through UpdateLinear.
		/// </summary>
		public void UpdateLinearMap(byte[] chType)
		{
			byte type = 0;
			bool change = false;

			// Does nothing while mapping is off and the link is online, so types reported during
			// that time are not recorded.
			if ( ckLinearMap.Checked || gIO.isOffline )
			{
				for( short i=0; i<gIO.module.aiCh; i++ )
				{
					// For other modules every channel takes chType[0], matching UpdateLinear's use
					// of a single type for all channels.
					if ( gIO.module.ID.IndexOf("87016") >= 0 ) // For 87016
					{
						type = chType[i];
					}
					else
					{
						type = chType[0];
					}
					// On the first call this block is skipped, so the existing codes are simply
					// overwritten and no reset or send happens.
					if ( !firstLoop )
					{
						// Only a channel whose type differs is reset to its type's full range;
						// change makes UpdateLinear run once after the loop.
						if ( type != this.channelTypeCode[i] )
						{
							change = true;
							// Protocol 0 table. Example: type 5 stores [-2.5, 2.5] and writes
							// "-2.5" and "2.5" into both the source and target boxes. Codes 3 and
							// 11, 4 and 10, and 6 and 13 share limits. Codes 8, 9 and 12 write
							// only channel 0 boxes, and a code not listed leaves limits and boxes
							// as they are while change stays true.
							if ( gIO.useProtocol < 1 )
							{
								// For mv, mA
								switch ( type )
								{
									case 0:
										rangeL[i, type] = -15;
										rangeH[i, type] = 15;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "15";
											txtTargetHigh0.Text = "15";
											txtSourceLow0.Text  = "-15";
											txtTargetLow0.Text  = "-15";
											this.lbLinearCh0.Text = "[a,b] must between [-15.0, 15.0] mV";
										}
										else
										{
											txtSourceHigh1.Text = "15";
											txtTargetHigh1.Text = "15";
											txtSourceLow1.Text  = "-15";
											txtTargetLow1.Text  = "-15";
											this.lbLinearCh1.Text = "[a,b] must between [-15.0, 15.0] mV";
										}
										break;
									case 1:
										rangeL[i, type] = -50;
										rangeH[i, type] = 50;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "50";
											txtTargetHigh0.Text = "50";
											txtSourceLow0.Text  = "-50";
											txtTargetLow0.Text  = "-50";
											this.lbLinearCh0.Text = "[a,b] must between [-50.0, 50.0] mV";
										}
										else
										{
											txtSourceHigh1.Text = "50";
											txtTargetHigh1.Text = "50";
											txtSourceLow1.Text  = "-50";
											txtTargetLow1.Text  = "-50";
											this.lbLinearCh1.Text = "[a,b] must between [-50.0, 50.0] mV";
										}
										break;
									case 2:
										rangeL[i, type] = -100;
										rangeH[i, type] = 100;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "100";
											txtTargetHigh0.Text = "100";
											txtSourceLow0.Text  = "-100";
											txtTargetLow0.Text  = "-100";
											this.lbLinearCh0.Text = "[a,b] must between [-100.0, 100.0] mV";
										}
										else
										{
											txtSourceHigh1.Text = "100";
											txtTargetHigh1.Text = "100";
											txtSourceLow1.Text  = "-100";
											txtTargetLow1.Text  = "-100";
											this.lbLinearCh1.Text = "[a,b] must between [-100.0, 100.0] mV";
										}
										break;
									case 3:
									case 11:
										rangeL[i, type] = -500;
										rangeH[i, type] = 500;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "500";
											txtTargetHigh0.Text = "500";
											txtSourceLow0.Text  = "-500";
											txtTargetLow0.Text  = "-500";
											this.lbLinearCh0.Text = "[a,b] must between [-500.0, 500.0] mV";
										}
										else
										{
											txtSourceHigh1.Text = "500";
											txtTargetHigh1.Text = "500";
											txtSourceLow1.Text  = "-500";
											txtTargetLow1.Text  = "-500";
											this.lbLinearCh1.Text = "[a,b] must between [-500.0, 500.0] mV";
										}
										break;
									case 4:
									case 10:
										rangeL[i, type] = -1;
										rangeH[i, type] = 1;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "1";
											txtTargetHigh0.Text = "1";
											txtSourceLow0.Text  = "-1";
											txtTargetLow0.Text  = "-1";
											this.lbLinearCh0.Text = "[a,b] must between [-1.0, 1.0] V";
										}
										else
										{
											txtSourceHigh1.Text = "1";
											txtTargetHigh1.Text = "1";
											txtSourceLow1.Text  = "-1";
											txtTargetLow1.Text  = "-1";
											this.lbLinearCh1.Text = "[a,b] must between [-1.0, 1.0] V";
										}
										break;
									case 5:
										rangeL[i, type] = -2.5f;
										rangeH[i, type] = 2.5f;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "2.5";
											txtTargetHigh0.Text = "2.5";
											txtSourceLow0.Text  = "-2.5";
											txtTargetLow0.Text  = "-2.5";
											this.lbLinearCh0.Text = "[a,b] must between [-2.5, 2.5] V";
										}
										else
										{
											txtSourceHigh1.Text = "2.5";
											txtTargetHigh1.Text = "2.5";
											txtSourceLow1.Text  = "-2.5";
											txtTargetLow1.Text  = "-2.5";
											this.lbLinearCh1.Text = "[a,b] must between [-2.5, 2.5] V";
										}
										break;
									case 6:
									case 13:
										rangeL[i, type] = -20;
										rangeH[i, type] = 20;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "20";
											txtTargetHigh0.Text = "20";
											txtSourceLow0.Text  = "-20";
											txtTargetLow0.Text  = "-20";
											this.lbLinearCh0.Text = "[a,b] must between [-20.0, 20.0] mA";
										}
										else
										{
											txtSourceHigh1.Text = "20";
											txtTargetHigh1.Text = "20";
											txtSourceLow1.Text  = "-20";
											txtTargetLow1.Text  = "-20";
											this.lbLinearCh1.Text = "[a,b] must between [-20.0, 20.0] mA";
										}
										break;
									case 8:
										rangeL[i, type] = -10;
										rangeH[i, type] = 10;

										if ( i == 0 )
										{
											txtSourceHigh0.Text = "10";
											txtTargetHigh0.Text = "10";
											txtSourceLow0.Text  = "-10";
											txtTargetLow0.Text  = "-10";
											this.lbLinearCh0.Text = "[a,b] must between [-10.0, 10.0] V";
										}
										break;
									case 9:
										rangeL[i, type] = -5;
										rangeH[i, type] = 5;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "5";
											txtTargetHigh0.Text = "5";
											txtSourceLow0.Text  = "-5";
											txtTargetLow0.Text  = "-5";
											this.lbLinearCh0.Text = "[a,b] must between [-5.0, 5.0] V";
										}
										break;
									case 12:
										rangeL[i, type] = -150;
										rangeH[i, type] = 150;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "150";
											txtTargetHigh0.Text = "150";
											txtSourceLow0.Text  = "-150";
											txtTargetLow0.Text  = "-150";
											this.lbLinearCh0.Text = "[a,b] must between [-150.0, 150.0] V";
										}
										break;
								}//switch ( type )
							}
							else
							{
								// Universal
								switch ( type )
								{
									case 0:
										rangeL[i, type] = -15000;
										rangeH[i, type] = 15000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "15000";
											txtTargetHigh0.Text = "15000";
											txtSourceLow0.Text  = "-15000";
											txtTargetLow0.Text  = "-15000";
											this.lbLinearCh0.Text = "[a,b] must between [-15000, 15000] ";
										}
										else
										{
											txtSourceHigh1.Text = "15000";
											txtTargetHigh1.Text = "15000";
											txtSourceLow1.Text  = "-15000";
											txtTargetLow1.Text  = "-15000";
											this.lbLinearCh1.Text = "[a,b] must between [-15000, 15000] ";
										}
										break;
									case 1:
										rangeL[i, type] = -5000;
										rangeH[i, type] = 5000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "5000";
											txtTargetHigh0.Text = "5000";
											txtSourceLow0.Text  = "-5000";
											txtTargetLow0.Text  = "-5000";
											this.lbLinearCh0.Text = "[a,b] must between [-5000, 5000] ";
										}
										else
										{
											txtSourceHigh1.Text = "5000";
											txtTargetHigh1.Text = "5000";
											txtSourceLow1.Text  = "-5000";
											txtTargetLow1.Text  = "-5000";
											this.lbLinearCh1.Text = "[a,b] must between [-5000, 5000] ";
										}
										break;
									case 2:
										rangeL[i, type] = -10000;
										rangeH[i, type] = 10000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "10000";
											txtTargetHigh0.Text = "10000";
											txtSourceLow0.Text  = "-10000";
											txtTargetLow0.Text  = "-10000";
											this.lbLinearCh0.Text = "[a,b] must between [-10000, 10000] ";
										}
										else
										{
											txtSourceHigh1.Text = "10000";
											txtTargetHigh1.Text = "10000";
											txtSourceLow1.Text  = "-10000";
											txtTargetLow1.Text  = "-10000";
											this.lbLinearCh1.Text = "[a,b] must between [-10000, 10000] ";
										}
										break;
									case 3:
										rangeL[i, type] = -5000;
										rangeH[i, type] = 5000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "5000";
											txtTargetHigh0.Text = "5000";
											txtSourceLow0.Text  = "-5000";
											txtTargetLow0.Text  = "-5000";
											this.lbLinearCh0.Text = "[a,b] must between [-5000, 5000] ";
										}
										else
										{
											txtSourceHigh1.Text = "5000";
											txtTargetHigh1.Text = "5000";
											txtSourceLow1.Text  = "-5000";
											txtTargetLow1.Text  = "-5000";
											this.lbLinearCh1.Text = "[a,b] must between [-5000, 5000] ";
										}
										break;
									case 4:
										rangeL[i, type] = -10000;
										rangeH[i, type] = 10000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "10000";
											txtTargetHigh0.Text = "10000";
											txtSourceLow0.Text  = "-10000";
											txtTargetLow0.Text  = "-10000";
											this.lbLinearCh0.Text = "[a,b] must between [-10000, 10000] ";
										}
										else
										{
											txtSourceHigh1.Text = "10000";
											txtTargetHigh1.Text = "10000";
											txtSourceLow1.Text  = "-10000";
											txtTargetLow1.Text  = "-10000";
											this.lbLinearCh1.Text = "[a,b] must between [-10000, 10000] ";
										}
										break;
									case 5:
										rangeL[i, type] = -25000;
										rangeH[i, type] = 25000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "25000";
											txtTargetHigh0.Text = "25000";
											txtSourceLow0.Text  = "-25000";
											txtTargetLow0.Text  = "-25000";
											this.lbLinearCh0.Text = "[a,b] must between [-25000, 25000] ";
										}
										else
										{
											txtSourceHigh1.Text = "25000";
											txtTargetHigh1.Text = "25000";
											txtSourceLow1.Text  = "-25000";
											txtTargetLow1.Text  = "-25000";
											this.lbLinearCh1.Text = "[a,b] must between [-25000, 25000] ";
										}
										break;
									case 6:
										rangeL[i, type] = -20000;
										rangeH[i, type] = 20000;
										if ( i == 0 )
										{
											txtSourceHigh0.Text = "20000";
											txtTargetHigh0.Text = "20000";
											txtSourceLow0.Text  = "-20000";
											txtTargetLow0.Text  = "-20000";
											this.lbLinearCh0.Text = "[a,b] must between [-20000, 20000] ";
										}
										else
										{
											txtSourceHigh1.Text = "20000";
											txtTargetHigh1.Text = "20000";
											txtSourceLow1.Text  = "-20000";
											txtTargetLow1.Text  = "-20000";
											this.lbLinearCh1.Text = "[a,b] must between [-20000, 20000] ";
										}
										break;
								}
							}
						}
						// With a universal protocol this runs on every call after the first, whether
						// the type changed or not, so the clamp in UpdateLinear has the limits for
						// types 0 to 6. Protocol 0 keeps the limits that the reset above stored.
						if ( gIO.useProtocol >= 1 )
						{
							switch ( type )
							{
								case 0:
									rangeL[i, type] = -15000;
									rangeH[i, type] = 15000;
									break;
								case 1:
									rangeL[i, type] = -5000;
									rangeH[i, type] = 5000;
									break;
								case 2:
									rangeL[i, type] = -10000;
									rangeH[i, type] = 10000;
									break;
								case 3:
									rangeL[i, type] = -5000;
									rangeH[i, type] = 5000;
									break;
								case 4:
									rangeL[i, type] = -10000;
									rangeH[i, type] = 10000;
									break;
								case 5:
									rangeL[i, type] = -25000;
									rangeH[i, type] = 25000;
									break;
								case 6:
									rangeL[i, type] = -20000;
									rangeH[i, type] = 20000;
									break;
							}
						}
					}
					// Recorded after the comparison so the next call compares against it.
					// UpdateLinear reads these entries, so its clamp uses the limits just stored.
					channelTypeCode[i] = type;
				}
				// Sends once after the loop rather than per channel, so each channel's boxes are
				// already reset when UpdateLinear reads them.
				if ( change )
				{
					UpdateLinear();
				}
			}
			// Cleared even when the loop did not run, so a first call made while mapping is off
			// records no types and later calls compare against the constructor's codes.
			if ( firstLoop )
			{
				firstLoop = false;
			}
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose call; base.Dispose
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 元件設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbLinearCh1 = new System.Windows.Forms.Label();
			this.txtSourceLow1 = new System.Windows.Forms.TextBox();
			this.txtSourceHigh1 = new System.Windows.Forms.TextBox();
			this.txtTargetLow1 = new System.Windows.Forms.TextBox();
			this.txtTargetHigh1 = new System.Windows.Forms.TextBox();
			this.lbTgtHigh1 = new System.Windows.Forms.Label();
			this.lbTgtLow1 = new System.Windows.Forms.Label();
			this.lbSrcHigh1 = new System.Windows.Forms.Label();
			this.lbSrcLow1 = new System.Windows.Forms.Label();
			this.lbLinearCh0 = new System.Windows.Forms.Label();
			this.btnConfigLinear = new System.Windows.Forms.Button();
			this.ckLinearMap = new System.Windows.Forms.CheckBox();
			this.txtSourceLow0 = new System.Windows.Forms.TextBox();
			this.txtSourceHigh0 = new System.Windows.Forms.TextBox();
			this.txtTargetLow0 = new System.Windows.Forms.TextBox();
			this.txtTargetHigh0 = new System.Windows.Forms.TextBox();
			this.lbTgtHigh0 = new System.Windows.Forms.Label();
			this.lbTgtLow0 = new System.Windows.Forms.Label();
			this.lbSrcHigh0 = new System.Windows.Forms.Label();
			this.lbSrcLow0 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbLinearCh1
			// 
			this.lbLinearCh1.Location = new System.Drawing.Point(16, 136);
			this.lbLinearCh1.Name = "lbLinearCh1";
			this.lbLinearCh1.Size = new System.Drawing.Size(487, 20);
			this.lbLinearCh1.Text = "CH:1";
			// 
			// txtSourceLow1
			// 
			this.txtSourceLow1.Location = new System.Drawing.Point(167, 157);
			this.txtSourceLow1.Name = "txtSourceLow1";
			this.txtSourceLow1.Size = new System.Drawing.Size(85, 23);
			this.txtSourceLow1.TabIndex = 46;
			// 
			// txtSourceHigh1
			// 
			this.txtSourceHigh1.Location = new System.Drawing.Point(167, 181);
			this.txtSourceHigh1.Name = "txtSourceHigh1";
			this.txtSourceHigh1.Size = new System.Drawing.Size(85, 23);
			this.txtSourceHigh1.TabIndex = 45;
			// 
			// txtTargetLow1
			// 
			this.txtTargetLow1.Location = new System.Drawing.Point(418, 157);
			this.txtTargetLow1.Name = "txtTargetLow1";
			this.txtTargetLow1.Size = new System.Drawing.Size(87, 23);
			this.txtTargetLow1.TabIndex = 44;
			// 
			// txtTargetHigh1
			// 
			this.txtTargetHigh1.Location = new System.Drawing.Point(419, 181);
			this.txtTargetHigh1.Name = "txtTargetHigh1";
			this.txtTargetHigh1.Size = new System.Drawing.Size(87, 23);
			this.txtTargetHigh1.TabIndex = 43;
			// 
			// lbTgtHigh1
			// 
			this.lbTgtHigh1.Location = new System.Drawing.Point(265, 183);
			this.lbTgtHigh1.Name = "lbTgtHigh1";
			this.lbTgtHigh1.Size = new System.Drawing.Size(148, 21);
			this.lbTgtHigh1.Text = "Target  High Value (d):";
			// 
			// lbTgtLow1
			// 
			this.lbTgtLow1.Location = new System.Drawing.Point(266, 160);
			this.lbTgtLow1.Name = "lbTgtLow1";
			this.lbTgtLow1.Size = new System.Drawing.Size(141, 21);
			this.lbTgtLow1.Text = "Target  Low Value (c):";
			// 
			// lbSrcHigh1
			// 
			this.lbSrcHigh1.Location = new System.Drawing.Point(14, 183);
			this.lbSrcHigh1.Name = "lbSrcHigh1";
			this.lbSrcHigh1.Size = new System.Drawing.Size(147, 21);
			this.lbSrcHigh1.Text = "Source High Value (b):";
			// 
			// lbSrcLow1
			// 
			this.lbSrcLow1.Location = new System.Drawing.Point(16, 160);
			this.lbSrcLow1.Name = "lbSrcLow1";
			this.lbSrcLow1.Size = new System.Drawing.Size(141, 21);
			this.lbSrcLow1.Text = "Source Low Value (a):";
			// 
			// lbLinearCh0
			// 
			this.lbLinearCh0.Location = new System.Drawing.Point(16, 44);
			this.lbLinearCh0.Name = "lbLinearCh0";
			this.lbLinearCh0.Size = new System.Drawing.Size(487, 20);
			this.lbLinearCh0.Text = "CH:0";
			// 
			// btnConfigLinear
			// 
			this.btnConfigLinear.Location = new System.Drawing.Point(14, 223);
			this.btnConfigLinear.Name = "btnConfigLinear";
			this.btnConfigLinear.Size = new System.Drawing.Size(129, 30);
			this.btnConfigLinear.TabIndex = 42;
			this.btnConfigLinear.Text = "Set Linear Mapping";
			this.btnConfigLinear.Click += new System.EventHandler(this.btnConfigLinear_Click);
			// 
			// ckLinearMap
			// 
			this.ckLinearMap.Location = new System.Drawing.Point(12, 9);
			this.ckLinearMap.Name = "ckLinearMap";
			this.ckLinearMap.Size = new System.Drawing.Size(169, 23);
			this.ckLinearMap.TabIndex = 41;
			this.ckLinearMap.Text = "Enable Linear Mapping";
			this.ckLinearMap.CheckStateChanged += new System.EventHandler(this.ckLinearMap_CheckStateChanged);
			// 
			// txtSourceLow0
			// 
			this.txtSourceLow0.Location = new System.Drawing.Point(165, 65);
			this.txtSourceLow0.Name = "txtSourceLow0";
			this.txtSourceLow0.Size = new System.Drawing.Size(85, 23);
			this.txtSourceLow0.TabIndex = 40;
			// 
			// txtSourceHigh0
			// 
			this.txtSourceHigh0.Location = new System.Drawing.Point(165, 89);
			this.txtSourceHigh0.Name = "txtSourceHigh0";
			this.txtSourceHigh0.Size = new System.Drawing.Size(85, 23);
			this.txtSourceHigh0.TabIndex = 39;
			// 
			// txtTargetLow0
			// 
			this.txtTargetLow0.Location = new System.Drawing.Point(416, 67);
			this.txtTargetLow0.Name = "txtTargetLow0";
			this.txtTargetLow0.Size = new System.Drawing.Size(87, 23);
			this.txtTargetLow0.TabIndex = 38;
			// 
			// txtTargetHigh0
			// 
			this.txtTargetHigh0.Location = new System.Drawing.Point(416, 91);
			this.txtTargetHigh0.Name = "txtTargetHigh0";
			this.txtTargetHigh0.Size = new System.Drawing.Size(87, 23);
			this.txtTargetHigh0.TabIndex = 37;
			// 
			// lbTgtHigh0
			// 
			this.lbTgtHigh0.Location = new System.Drawing.Point(263, 91);
			this.lbTgtHigh0.Name = "lbTgtHigh0";
			this.lbTgtHigh0.Size = new System.Drawing.Size(148, 21);
			this.lbTgtHigh0.Text = "Target  High Value (d):";
			// 
			// lbTgtLow0
			// 
			this.lbTgtLow0.Location = new System.Drawing.Point(264, 67);
			this.lbTgtLow0.Name = "lbTgtLow0";
			this.lbTgtLow0.Size = new System.Drawing.Size(141, 21);
			this.lbTgtLow0.Text = "Target  Low Value (c):";
			// 
			// lbSrcHigh0
			// 
			this.lbSrcHigh0.Location = new System.Drawing.Point(12, 91);
			this.lbSrcHigh0.Name = "lbSrcHigh0";
			this.lbSrcHigh0.Size = new System.Drawing.Size(147, 21);
			this.lbSrcHigh0.Text = "Source High Value (b):";
			// 
			// lbSrcLow0
			// 
			this.lbSrcLow0.Location = new System.Drawing.Point(14, 67);
			this.lbSrcLow0.Name = "lbSrcLow0";
			this.lbSrcLow0.Size = new System.Drawing.Size(141, 21);
			this.lbSrcLow0.Text = "Source Low Value (a):";
			// 
			// linearCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.lbLinearCh1);
			this.Controls.Add(this.txtSourceLow1);
			this.Controls.Add(this.txtSourceHigh1);
			this.Controls.Add(this.txtTargetLow1);
			this.Controls.Add(this.txtTargetHigh1);
			this.Controls.Add(this.lbTgtHigh1);
			this.Controls.Add(this.lbTgtLow1);
			this.Controls.Add(this.lbSrcHigh1);
			this.Controls.Add(this.lbSrcLow1);
			this.Controls.Add(this.lbLinearCh0);
			this.Controls.Add(this.btnConfigLinear);
			this.Controls.Add(this.ckLinearMap);
			this.Controls.Add(this.txtSourceLow0);
			this.Controls.Add(this.txtSourceHigh0);
			this.Controls.Add(this.txtTargetLow0);
			this.Controls.Add(this.txtTargetHigh0);
			this.Controls.Add(this.lbTgtHigh0);
			this.Controls.Add(this.lbTgtLow0);
			this.Controls.Add(this.lbSrcHigh0);
			this.Controls.Add(this.lbSrcLow0);
			this.Name = "linearCtrl";
			this.Size = new System.Drawing.Size(561, 264);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
