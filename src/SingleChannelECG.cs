/*
 * Generates test waveforms for an ECG test unit one sample at a time, packs them into 64-byte
 * frames, streams them over a serial port and plots them on a ZedGraph chart. Control changes go
 * to ChangeRequested, which calls Change at once or, while a waveform is running, waits until the
 * end of a cycle. Change reloads the shared waveform fields, picks an output range and relay
 * pattern, and starts streaming. SendNextPacket builds 0.3 s of samples per call from
 * GetMainFunctionVoltage plus one of the two pacing generators. USBDataPoll calls it again each
 * time the unit answers 'N', so the unit sets the pace; with no open port, the WDT timer calls it
 * every 300 ms and only the graph is fed.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Reflection;
using System.IO;
using System.Linq;
using ZedGraph;
using System.Drawing;

namespace SingleChannelECG
{
	public class SingleChannelECG : Form
	{
		/// <summary>
		/// Assembly whose embedded resources hold the stored waveforms read by GetCTSWaveforms.
		/// </summary>
		Assembly Attachments;
		public RadioButton[] MainOutput;
		public CheckBox[] OutputLead = new CheckBox[10];
		public CheckBox[] OutputZSC = new CheckBox[7];

		string SoftwareVersion="4.0.0.4";

		bool PacingPulseOn = false;
		/// <summary>
		/// Samples for the ATC function, read at 300 per second of phase; ATCMax sets the output
		/// range that Change chooses for it.
		/// </summary>
		public int[] ATC = new int[301];
		/// <summary>
		/// F is the main frequency in Hz, A the peak amplitude in mV, T the T-wave amplitude, t the
		/// running sample time in seconds, and V the current sample, which SendNextPacket turns
		/// into a DAC code in place.
		/// </summary>
		double F = 1.0;
		double A = 0;
		double T = 0;
		double t = 0;
		double V = 0;
		double Vp = 0;
		double QRS = 0;
		/// <summary>
		/// tp is the period of the main function in seconds; pt (below) is the phase within that
		/// period.
		/// </summary>
		double tp;
		double pts;
		double PW;
		double t0;
		double t1;
		double t2;
		double t3;
		double t4;
		double t5;
		/// <summary>
		/// The first sample of each frame and its graph time, kept so that one point per frame is
		/// plotted.
		/// </summary>
		double Vsaved = 0;
		double R = 0;
		double Tsaved = 0;
		double PA;
		double PD;
		/// <summary>
		/// Pacing settings: PA is the amplitude, PD the duration in seconds, OTC the overshoot time
		/// constant, POA the overshoot amplitude, pp the pacing period, and pvp/pap the times of
		/// the last primary and second pulse.
		/// </summary>
		double OTC;
		double POA;
		double pp;
		double pvp;
		double pap;
		/// <summary>
		/// Vertical offset that centres the trace on the graph; UpdateGraphScale sets it.
		/// </summary>
		double YS;
		double PacDelayTP = 0;
		double ppt;
		double slope;
		double TR;
		double PWM;
		double Tslope;
		double FNoise;
		double FDynamicRange;
		double ADynamicRange;
		double MainsNoiseAmplitude;
		/// <summary>
		/// High and low byte of the 12-bit DAC code for the current sample.
		/// </summary>
		byte VH;
		byte VL;
		int Offset = 0;
		bool PacingIndicationNeeded = false;
		bool CalcError = false;
		double tg = 0;
		double Ffinal = 0;
		double Fstart = 0;
		double pt;
		string Function = "Off";
		int X = 0;
		int Y = 0;

		public ZedGraphControl GraphControl;
		string USBRxData = "";
		char USBC;
		int USBL;
		bool DebugFlag;
		/// <summary>
		/// Frame sequence byte, which wraps at 256 and is bumped once per 64-byte frame so the unit
		/// can detect lost data.
		/// </summary>
		byte SeqCheck = 0;
		bool ECGGoing = false;
		bool CalcErrorShown = false;
		int K = 0;
		/// <summary>
		/// Set when a settings change must wait for the end of the running waveform cycle;
		/// CheckIfChangeRequired applies it.
		/// </summary>
		bool ChangeOnNextCycle = false;
		bool PacingHighRange = true;
		int PulsesRequired = 0;
		bool DCVariableOn = false;
		bool BaseLineOverloadOn = false;
		bool FreqScanOn = false;
		double DCVariablePrev = 0;
		public bool IBPOn = false;
		/// <summary>
		/// Full-scale output in mV that maps onto the DAC span; it is one of 1.25, 2.5, 4 or 5.
		/// </summary>
		double Range = 1.25;
		public double IBPOffset = 0;
		/// <summary>
		/// Ten stored waveforms of up to 66000 samples each, read at 720 samples per second;
		/// IEC227WL holds each one's length in seconds.
		/// </summary>
		int[,] IEC227W = new int[10, 66000];
		double[] IEC227WL = new double[10];
		/// <summary>
		/// Four versions of one stored cycle at 1000 samples per second; rows 0 to 2 are row 3
		/// scaled down by 10, 5 and 2.5.
		/// </summary>
		int[,] IEC251W = new int[4, 1000];
		public int ATCMax = 0;
		bool PacingHighRangeNeeded = false;
		bool PacingHighRangeClearingNeeded = false;
		bool PacingShortPulseNeeded = false;
		/// <summary>
		/// Pacing pulse counters in 0.1 ms units: PDc is the pulse length and ppc the time elapsed
		/// since the trigger.
		/// </summary>
		int ppc = 0;
		int PDc = 0;
		bool PacingPulseTriggered = false;
		/// <summary>
		/// Keeps Change from running inside itself; a call that arrives while it runs sets
		/// ChangeCallbackNeeded, and GraphUpdateTimer_Tick replays it.
		/// </summary>
		bool ChangeInProcess = false;
		bool ChangeCallbackNeeded = false;
		bool SeqErrorOccured = false;
		int SeqErrorCounter =0;
		bool SeqErrMessageShown=false;
		public bool Check2mVdc =false;
		/// <summary>
		/// Frequency step added to F at every sample while a scan runs.
		/// </summary>
		double Fd = 0;
		int SerialNo=0;
		public string SpecialWaveForm = "";
		public int SpecialWaveFormNo = 0;
		/// <summary>
		/// One streamed packet: 50 frames of 64 bytes.
		/// </summary>
		byte[] Packet = new byte[3200];
		/// <summary>
		/// Command code used for channel B DC and baseline commands.
		/// </summary>
		byte ChBOut = 5;
		bool ReversedTerminals=false;
		public bool Version4=false;
		/// <summary>
		/// Fixed 64-byte buffer sent by USBWrite64; bytes past the current command keep whatever
		/// earlier commands left there.
		/// </summary>
		byte[] USBTxBuffer=new byte[64];
		public string SECGType="SECG";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private SerialPort USB;
		private NumericUpDown PulseWidth;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private GroupBox groupBox2;
		private Panel panel2;
		private Panel panel1;
		private Panel panel3;
		private Panel MainFunctionPanel;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private Panel LeadOutput;
		private Panel LeadImpedance;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private Panel panel4;
		private RadioButton Range5;
		private RadioButton Range2;
		private RadioButton Range1;
		private System.Windows.Forms.Label label20;
		private Panel panel5;
		private RadioButton Graph4;
		private RadioButton Graph10;
		private RadioButton Graph20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private Timer WDT;
		private System.Windows.Forms.Label label24;
		private Panel panel6;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label28;
		private Panel panel7;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private Panel panel8;
		private System.Windows.Forms.Label label32;
		private TextBox ScanFreqBPM;
		private TextBox ScanFreqHz;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label Label200;
		private RadioButton N60Hz;
		private RadioButton N50Hz;
		private System.Windows.Forms.Label label35;
		private Button PacAuto;
		public NumericUpDown PacingAmp;
		public RadioButton PacingDouble150ms;
		public RadioButton PacingSinglePulse;
		public NumericUpDown PacingOvershootTC;
		public NumericUpDown PacingDuration;
		public NumericUpDown PacingRate;
		public CheckBox PacingSyncStatus;
		public RadioButton PacingDouble250ms;
		private Button AutoHeartRate;
		public NumericUpDown Amplitude;
		public NumericUpDown FreqBPM;
		public NumericUpDown QRSDuration;
		public NumericUpDown TWaveAmp;
		public NumericUpDown FreqHz;
		private Button OpenSpecialWaveforms;
		public System.Windows.Forms.Label SelectedSpecialWaveform;
		private Button DebugButton;
		private System.Windows.Forms.Label label36;
		private Timer GraphUpdateTimer;
		private Timer InitializeTimer;
		public TextBox DebugBox;
		private Timer USBPollTimer;
		private NumericUpDown DynamicRFreq;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label38;
		private NumericUpDown ScanStartFreq;
		private NumericUpDown ScanDuration;
		private NumericUpDown ScanStopFreq;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label40;
		private Panel panel9;
		private System.Windows.Forms.Label label45;
		private Panel panel10;
		private System.Windows.Forms.Label label46;
		private Button DACCompRead;
		private Button DACCompA;
		private CheckBox UseDACComp;
		private Button ChBCompStart;
		private Button CalibrateButton;
		public CheckBox Baseline1V;
		public CheckBox Noise100uV;
		public CheckBox FreqScan3;
		public CheckBox FreqScan1;
		public CheckBox DynamicRangeTest;
		public NumericUpDown DCSetting;
		public CheckBox InputImpedance;
		public CheckBox DCCommon;
		public CheckBox DCVariable;
		public RadioButton N80Hz;
		public RadioButton N100Hz;
		private NumericUpDown MainsNoiseAmp;
		private System.Windows.Forms.Label label47;
		private CheckBox AAMIDriftTest;
		private Button ElectrodeImpedanceStoreDefaultButton;
		private System.Windows.Forms.Label label48;
		private NumericUpDown DynamicRAmp;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.Label label50;

		/// <summary>
		/// The screen controls must exist before ConnectToUSB, which disables some of them by unit
		/// type. The graph must be built before any packet plots to it. GetSerialNo is sent only
		/// after the port has been opened.
		/// </summary>
		public SingleChannelECG()
		{
			InitializeComponent();
			// Turns off the WinForms check that throws when a control is used from a thread other
			// than the one that created it.
			CheckForIllegalCrossThreadCalls=false;
			
			SetUpScreen();
			ConnectToUSB();
			AddGraphs();
			GetCTSWaveforms();
			WDT.Tick += WDT_Tick;
			GetSerialNo();
			Text+=SoftwareVersion;
		}
		
		/// <summary>
		/// Runs once from InitializeTimer_Tick after the unit has reported its type; it hides the
		/// range display and the impedance controls for units that sent a '4' message.
		/// </summary>
		private void SetUpScreenforVersion4()
		{
			if(Version4)
			{
				label20.Visible=false;
				panel4.Visible=false;
				ElectrodeImpedanceStoreDefaultButton.Visible=false;
				label36.Visible=false;
				label48.Visible=true;
				foreach(CheckBox c in OutputZSC) c.Visible=false;
				OutputLead[9].Visible=false;
			}
		}

		/// <summary>
		/// Simulation clock: with no open port, this timer drives packet generation every 300 ms.
		/// </summary>
		void WDT_Tick(object sender, EventArgs e)
		{
			SendNextPacket();
		}

		/// <summary>
		/// Entry point for most control events. It first switches the QRS and pulse-width spinners
		/// between coarse and fine steps. For example, stepping down from 20 by 10 gives 10, which
		/// is snapped to 19 with 1-step, one-decimal editing; stepping up from 19 snaps to 20 with
		/// 10-steps. Setting Value raises this handler again, but the increment has already
		/// changed, so neither branch repeats.
		/// </summary>
		void ChangeRequested(object sender, EventArgs e)
		{
		 	if(QRSDuration.Value<20&&QRSDuration.Increment==10)
			{
				QRSDuration.DecimalPlaces=1;
				QRSDuration.Increment=1;
				QRSDuration.Value=19;
			}
			else if(QRSDuration.Value>=20&&QRSDuration.Increment==1)
			{
				QRSDuration.DecimalPlaces=0;
				QRSDuration.Increment=10;
				QRSDuration.Value=20;
			}
		 	
			if(PulseWidth.Value<20&&PulseWidth.Increment==10)
			{
				PulseWidth.DecimalPlaces=1;
				PulseWidth.Increment=1;
				PulseWidth.Value=19;
			}
			else if(PulseWidth.Value>=20&&PulseWidth.Increment==1)
			{
				PulseWidth.DecimalPlaces=0;
				PulseWidth.Increment=10;
				PulseWidth.Value=20;
			}
			
			// A change applies at once when nothing runs or the output is being switched off;
			// otherwise it waits until the end of a cycle, so the waveform is not cut mid-period.
			if(!ECGGoing || MainOutput[0].Checked)Change();
			else ChangeOnNextCycle=true;
		}

		/// <summary>
		/// Reads every control into the waveform fields, sends range, relay and pacing commands,
		/// and starts streaming if it was stopped.
		/// </summary>
		public void Change()
		{
			if(!ChangeInProcess)
			{
				ChangeInProcess=true;
				int i = 0;
				// Takes the text of the checked main-function radio button; "Special" is replaced
				// by the stored special waveform name.
				for(; i<MainOutput.Length;i++)if(MainOutput[i].Checked)Function=MainOutput[i].Text;
				if(Function=="Exponential")Function="Exp";
				if(Function=="Special")Function=SpecialWaveForm;
				if(Function=="")
				{
					MessageBox.Show("No special function selected", "Message");
					Function="Off";
				}
				
				if(Function=="Off")
				{
					if(ECGGoing)
					{
						ECGGoing=false;
						// Stop command to the unit; the baseline and scan modes are cleared, so
						// restarting does not carry them over.
						byte[] B = {83};
						USBWrite64(B);
						WDT.Stop();
						BaseLineOverloadOn=false;
						FreqScanOn=false;
						FreqScan1.Checked=false;
						FreqScan3.Checked=false;
						SetRelays(this, null);
					}
				}
				else
				{
					F=(double)FreqHz.Value;
					// Amplitude is entered peak to peak, so A is half of it. For ECG 2-27, an
					// entry of 8 gives A=4, which is capped at 2.5 with the control reset to 5;
					// with pacing on, the cap is 1.25 (control 2.5).
					A=(double)Amplitude.Value/2;
					if(Function=="ECG 2-27"&&Math.Abs(A)>2.5)
					{
						A=2.5;
						Amplitude.Value=5;
					}
					if(Function=="ECG 2-27"&&PacingAmp.Value!=0&&Math.Abs(A)>1.25)
					{
						A=1.25;
						Amplitude.Value=2.5M;
					}
					
					// Top frequency allowed for each function; for example, a pulse function at 10
					// Hz is pulled back to 3 Hz and the control is updated.
					double Fmax=500;
					switch(Function)
					{
						case "Rectangle Pulse":
						case "Triangle Pulse":
							Fmax=3;
							break;
						
						case "Exp":
							Fmax=3;
							// The exponential and ECG shapes use the full entered value as their
							// amplitude, so the halving above is undone.
							A*=2;
							break;
						
						case "ECG 2-27":
							Fmax=6;
							A*=2;
							break;
					}
					if(F>Fmax)
					{
						F=Fmax;
						FreqHz.Value=(decimal)Fmax;
					}
					
					T=(double)TWaveAmp.Value;
					if(Function=="ATC")UpdateRange((double)ATCMax/2000);
					else UpdateRange(Math.Max(Math.Abs(A),T));
					tp=1/F;

					MainsNoiseAmplitude=0.5*(double)MainsNoiseAmp.Value;
					
					if(Function=="IEC227W")tp=IEC227WL[SpecialWaveFormNo];
					if(Function=="IEC251W")tp=1.0;
					// Integer division: the 301-element ATC array gives a 1 s period.
					if(Function=="ATC")tp=ATC.Length/300;
					
					FDynamicRange=(double)DynamicRFreq.Value;
					ADynamicRange=(double)DynamicRAmp.Value;
					// Keeps the square wave plus the added sine within 5 mV. For example, a sine
					// of 1 mVpp with A=4.8 gives 0.5+4.8>5, so A becomes 4.5 and the control shows
					// 9.
					if(DynamicRangeTest.Checked)if(ADynamicRange/2+A>5)
					{
						A=5-ADynamicRange/2;
						Amplitude.Value=(decimal)Math.Round(A*2,2);
					}
					
					PW=(double)PulseWidth.Value/1000;
					
					QRS=(double)QRSDuration.Value/1000;
					
					// ECG 2-27 breakpoints, worked for QRS=100 ms: t1=0.07375, t2=0.12375,
					// t3=0.13; the T wave starts at t4=0.2 and ends at t5=0.38 s.
					t0=0.030;
					if(Version4)t0=0.010;
					t1=t0+QRS*0.4375;
					t2=t1+QRS*0.5000;
					t3=t2+QRS*0.0625;
					t4=t3+0.07;
					t5=t4+0.18;
					t=0;
					
					PulsesRequired=0;
					PacDelayTP=0;
					// Pacing is on whenever its amplitude is non-zero; a double-pulse option asks
					// for two pulses per period.
					if(PacingAmp.Value!=0)
					{
						PulsesRequired=1;
						if(PacingDouble150ms.Checked||PacingDouble250ms.Checked)PulsesRequired=2;
						
						PA=(double)PacingAmp.Value;
						
						OTC=(double)PacingOvershootTC.Value/1000;
						// Overshoot is a quarter of the pulse amplitude, with the opposite sign
						// and limited to ±2. For example, PA=4 gives -1, and PA=100 gives -25,
						// which is limited to -2.
						POA=-PA*0.25;
						if(POA>2)POA=2;
						if(POA<-2)POA=-2;
						
						PD=(double)PacingDuration.Value/1000.0;
						// Pulse length in 0.1 ms ticks; a 2.0 ms setting gives PDc=20.
						PDc=(int)(PD*10000.0);
						// Starting ppc far above PDc keeps GetPacingV4 from drawing a pulse before
						// the first trigger resets ppc to 0.
						ppc=1000;
						
						pp=60.0/(double)PacingRate.Value;
						// Because pvp starts at -pp, GetPacing fires its first pulse at t=0.
						pvp=-pp;
						if(PacingDouble150ms.Checked)pap=-0.15+PD;
						if(PacingDouble250ms.Checked)pap=-0.25+PD;

						PacDelayTP=0.020;
						if(Version4)PacDelayTP=0.010;
						// Below 3 the low-range DAC scale is used, otherwise the 700-full-scale
						// one. For example, PA=300 gives 300/700*2000+2048 ≈ 2905, which is sent
						// as command 4 with its high and low bytes.
						if(Math.Abs(PA)<3)
						{
							PacingHighRange=false;
							double DAC = PA/2.5*2000*1.013+2048;
							if(!Version4)
							{
								byte[] B={9,High(DAC), Low(DAC)};
								USBWrite64(B);
							}
						}
						else
						{
							PacingHighRange=true;
							double DAC = PA/700*2000+2048;
							if(!Version4)
							{
								byte[] B={4,High(DAC),Low(DAC)};
								USBWrite64(B);
							}
						}
					}
					// A fresh start restarts the sequence byte and the graph and sends the first
					// packet; later packets are asked for by the unit's 'N' replies.
					if(!ECGGoing)
					{
						ECGGoing=true;
						SeqCheck=0;
						ResetGraph();
						ChangeOnNextCycle=false;
						SendNextPacket();
					}
					// With no open port there are no 'N' replies, so the timer keeps packets
					// coming.
					if(!USB.IsOpen)WDT.Start();
				}
				if(Version4)Range=5;
				if(Version4)if(PA>2.5)Range=4;
				if(Version4)if(DCVariable.Checked)Range=4;
				SetRelays(this, null);
				SetDCOffset();
				ChangeInProcess=false;
			}
			else ChangeCallbackNeeded=true;
		}

		/// <summary>
		/// Fills the 3200-byte packet with 1500 samples (0.3 s at 0.2 ms steps) and sends it. It
		/// also plots one point per frame, restarts the graph every 5 s, and updates a running
		/// scan.
		/// </summary>
		void SendNextPacket()
		{
			CalcError=false;
			
			// Each 64-byte frame is a header of 1, the sequence byte, 0 and the pacing duration
			// byte, followed by 30 two-byte samples at offsets 4 to 63.
			for(X=0;X<50;X++)
			{
				Offset=X*64;
				
				Packet[Offset]=1;
				Packet[1+Offset]=SeqCheck++;
				Packet[2+Offset]=0;
				Packet[3+Offset]=0;
				
				for(Y=0;Y<60;Y+=2)
				{
					//Get main function V
					pt=t-Math.Truncate(t/tp)*tp;
					GetMainFunctionVoltage(pt);
					if(Version4)GetPacingV4(); else GetPacing();
				
					//Save values for graphing
					if(Y==0)
					{
						Vsaved=V;
						Tsaved=tg;
					}
					
					//Apply main function amplitude
					if(PacingHighRangeNeeded)V=V*2+2048;
					else V=V/Range*2000+2048;
					
					//Check DAC ranges
					if(V>4095){V=4095;CalcError=true;}
					if(V<0){V=0;CalcError=true;}
					
					// A code of 4095 or less has a high byte of at most 15, so bits 4 to 7 are
					// free for the flag bits set next. For example, 2848 gives VH=11 and VL=32.
					VH=High(V);
					VL=Low(V);
					
					//Special Bits
					if(PacingHighRangeNeeded)VH|=64;
					if(PacingShortPulseNeeded)VH|=128;
					
					if(!Version4)if(PacingPulseOn)
					{
						if(Math.Abs(PA)>2.5)VH |= 32; else VH |= 48;
						// Only the duration in 0.1 ms units is sent here; the pulse itself comes
						// from flag bits that the unit decodes.
						Packet[Offset+3] = (byte)(PD*10000);
					}
					
					if(BaseLineOverloadOn)VH |= 64;
					
					
								
					//Build datastream
					Packet[Y+Offset+4]=VH;
					Packet[Y+Offset+5]=VL;
					
					//Calculation speed limits the sample rate to around 5kHz
					if(PacingShortPulseNeeded)
					{t+=0.0001;tg+=0.0001;}
					else
					{t+=0.0002;tg+=0.0002;}
					if(FreqScanOn)
					{
						// Keeps the phase fraction R while F changes, so the sine does not jump.
						// For example, at t=0.75 with tp=1 (R=0.75), if the new tp is 0.99, t
						// becomes 0.7425.
						R=t/tp-Math.Truncate(t/tp);
						F+=Fd;
						tp=1/F;
						t=tp*R;
					}
					
					CheckIfChangeRequired();
				} // Y++
				
				//Update graph
				GraphControl.GraphPane.CurveList[0].AddPoint(Tsaved, Vsaved+YS);
				if(PacingIndicationNeeded)
				{
					// Pacing marker: a 10 ms wide rectangle of height PA drawn on the second
					// curve.
					GraphControl.GraphPane.CurveList[1].AddPoint(tg,YS);
					GraphControl.GraphPane.CurveList[1].AddPoint(tg,PA+YS);
					GraphControl.GraphPane.CurveList[1].AddPoint(tg+0.01,PA+YS);
					GraphControl.GraphPane.CurveList[1].AddPoint(tg+0.01,YS);
					PacingIndicationNeeded=false;
				}
			}
			
			//End of packet
			Packet[322]=(byte)'E';
			USBWrite(Packet);
			
			// The graph sweeps the 5 s of its time axis and then restarts from the left.
			if(tg>5)ResetGraph();
			UpdateFreqScanIfRequired();
			ShowCalculationErrorIfRequired();
		}
		
		/// <summary>
		/// A deferred change is applied when less than 0.4 ms (two samples) of the period is left,
		/// when F is below 0.15 Hz, or for the stored IEC and ATC functions.
		/// </summary>
		void CheckIfChangeRequired()
		{
			if(ChangeOnNextCycle)
				if(tp-pt<0.0004|F<.15|Function.Substring(0,3)=="IEC"|Function=="ATC")
				{
					ChangeOnNextCycle=false;
					Change();
				}
		}
		
		void UpdateFreqScanIfRequired()
		{
			if(FreqScanOn)
			{
				ScanFreqHz.Text = Math.Round(F,5).ToString("0.00");
				ScanFreqBPM.Text= Math.Round(F*60,5).ToString("0.0");
				// The scan stops at the stop frequency, going up or, when the stop frequency is
				// below the start frequency and Fd is negative, going down.
				if(Fd>0 ? Math.Round(F,5)>=Ffinal : Math.Round(F,5)<=Ffinal)
				{
					if(FreqScan1.Checked)FreqScan1.Checked=false;
					if(FreqScan3.Checked)FreqScan3.Checked=false;
					FreqHz.Value=(decimal)Math.Round(F,6);
				}
			}
		}
		
		/// <summary>
		/// Shown at most once per run, because CalcErrorShown is never cleared.
		/// </summary>
		void ShowCalculationErrorIfRequired()
		{
			if(CalcError&&!CalcErrorShown)
			{
				CalcErrorShown=true;
				MessageBox.Show(
					"This means that the internal calculation exceeded the DAC range. \n"+
					"Take note of the settings which caused this and report this problem \n"+
					"to DORVORIX by email: equipment@ecgvendor.example \n"+
					"\n"+
					"This message should only appear once each time the software is run\n"+
					"The software will continue but will limit output values to the DAC range",
					"Warning: Calculation Error occured"
				);
			}
		}

		/// <summary>
		/// Sets graph time back to 0 and empties both the waveform curve and the pacing curve.
		/// </summary>
		void ResetGraph()
		{
			tg=0;
			GraphControl.GraphPane.CurveList[0].Clear();
			GraphControl.GraphPane.CurveList[1].Clear();
		}

		/// <summary>
		/// Writes the sample for phase pt into the field V. Sine uses the absolute time t, so a
		/// frequency scan can keep its phase; the other shapes repeat on pt.
		/// </summary>
		void GetMainFunctionVoltage(double pt)
		{
			switch(Function)
			{
				case "Sine":
					V = A * Math.Sin(6.2831853 * t * F);
					
					if(IBPOn)
					{
						V+=IBPOffset;
						if(V>5)V=5;
						if(V<-5)V=-5;
					}
					return;
				
				case "Triangle":
					// A triangle from 0 up to A at a quarter period, down to -A at three quarters,
					// and back to 0; the slope is 4A per period.
					slope = 4*A/tp;
					if (pt < 0.25 * tp)V=pt*slope;
					else if (pt < 0.75 * tp)V=-pt*slope+2*A;
					else V=pt*slope-4*A;
					return;
				
				case "Square":
					if(pt < tp/2)V = A;
					else V=-A;
					
					if(DynamicRangeTest.Checked)
					{
						V+=ADynamicRange/2 * Math.Sin(6.2831853 * t * FDynamicRange);
						if(V>5)V=5;
						if(V<-5)V=-5;
					}
					return;

				case "Rectangle Pulse":
					// Rectangle pulse from -A to A with 1 ms ramps; for example, PW=0.1 s gives a
					// top from 1 ms to 100 ms and a fall that ends at 101 ms.
					TR=0.001;
					PWM=PW+TR;
					if(pt < TR)V=2*A*pt/TR-A;
					else if(pt < PWM-TR)V=A;
					else if(pt < PWM)V=A-2*A*(pt-PWM+TR)/TR;
					else V=-A;
					return;
				
				case "Triangle Pulse":
					// Triangle pulse that starts PacDelayTP into the period, rises from -A to
					// 2A*... reaching A at the midpoint of PW, and falls back to -A at PW.
					Tslope=4*A/PW;
					if(pt < PacDelayTP)V=-A;
					else if(pt < PW/2+PacDelayTP)V=(pt-PacDelayTP)*Tslope-A;
					else if(pt < PW+PacDelayTP)V=-(pt-PacDelayTP)*Tslope+4*A-A;
					else V=-A;
					return;
				
				case "Exp":
					// Starts at A/2 and decays with a 50 ms time constant towards -A/2.
					V = A*Math.Exp(-pt/0.05)-A/2;
					return;
				
				case "ECG 2-27":
					// QRS made of three linear segments: up to 0.875A, down to -0.125A, and back
					// to 0. It is followed by a half sine of height T lasting 0.18 s.
					if(pt< t0)V=0;
					else if(pt<t1)V=A*((pt-t0)*0.875/(t1-t0));
					else if(pt<t2)V=A*((pt-t1)*-1/(t2-t1)+0.875);
					else if(pt<t3)V=A*((pt-t2)*0.125/(t3-t2)-0.125);
					else if(pt<t4)V=0;
					else if(pt<t5)V=T*Math.Sin(6.2831853*(pt-t4)/0.36);
					else V=0;
				
				
					if(Noise100uV.Checked)
					{
						FNoise=0;
						if(N50Hz.Checked)FNoise=50;
						else FNoise=60;
						// Mains noise at 50 Hz when that button is checked, otherwise at 60 Hz,
						// including when 80 or 100 Hz is selected.
						V+=MainsNoiseAmplitude * Math.Sin(6.2831853 * t * FNoise);
					}
					
					if(AAMIDriftTest.Checked)
					{
						// Adds a 10 s triangle with a slope of 0.8 mV/s. It rises to 2 at 2.5 s,
						// falls to -2 at 7.5 s and returns to 0 at 10 s, which is 4 mVpp at 0.1
						// Hz.
						pts=t-Math.Truncate(t/10)*10;
						slope=.8;
						if(pts<2.5)V+=pts*slope;else
						if(pts<7.5)V=(V-pts*slope+4);else
						V=(V+pts*slope-8);
					}

					if(V>Range)V=Range;
					if(V<-Range)V=-Range;
					return;

				case "IEC227W":
					// 720 samples per second of phase; for example, pt=0.5 reads sample 360.
					V=IEC227W[SpecialWaveFormNo,(int)(pt*720)]/1000.0;
					return;

				case "IEC251W":
					V=IEC251W[SpecialWaveFormNo,(int)(pt*1000)]/1000.0;
					return;

				case "ATC":
					V=(ATC[(int)(pt*300)]/2000.0);
					return;
			}
		}
		
		/// <summary>
		/// Pacing for units that sent a '4' message, where the pulse is drawn in the sample stream
		/// itself. It checks the trigger once per sample with 20 ms of advance, plus 170 or 270 ms
		/// for the second pulse of a double.
		/// </summary>
		void GetPacingV4()
		{
			if(PulsesRequired>0)
			{
				PacingHighRangeNeeded=false;
				PacingShortPulseNeeded=false;
				CheckIfPacingPulseNeeded(0.020);
				if(PacingDouble150ms.Checked)CheckIfPacingPulseNeeded(0.170);
				if(PacingDouble250ms.Checked)CheckIfPacingPulseNeeded(0.270);
				// ppc advances 2 per 0.2 ms sample; when one tick is left, a 0.1 ms sample is used
				// instead. For example, PDc=5 runs 0, 2, 4, then one short sample, giving 0.5 ms.
				if(PDc-ppc>0)
				{
					if(PDc-ppc==1)
					{
						PacingShortPulseNeeded=true;
						ppc++;
					}
					else{ppc++;ppc++;}
					
					// Small pulses are added to the waveform. Large ones replace it and set the
					// high-range flag, and the flag is held for one extra zero sample after the
					// pulse.
					if(Math.Abs(PA)<2.5)
					{
						V+=PA;
					}
					else
					{
						V=PA;
						PacingHighRangeNeeded=true;
						PacingHighRangeClearingNeeded=true;
					}
				}
				else
				if(PacingHighRangeClearingNeeded)
				{
					PacingHighRangeNeeded=true;
					V=0;
					PacingHighRangeClearingNeeded=false;
				}
				else
				{
					// After the pulse, ppc-PDc is the elapsed time in ticks, so the overshoot
					// decays as POA*exp(-elapsed/OTC).
					if(OTC!=0)V+=(POA*Math.Exp((PDc-ppc)/10000.0/OTC));
					ppc++;ppc++;
				}
			}
		}
		
		/// <summary>
		/// Triggers when the advanced time falls within about one sample (0.205 ms) of a
		/// pacing-period boundary; the small 0.000001 covers floating-point error at exact
		/// multiples. The trigger can fire again only after the phase passes 10 ms.
		/// </summary>
		void CheckIfPacingPulseNeeded(double advance)
		{
			double pt = t+advance;
			ppt=pt - Math.Truncate(pt/pp+0.000001) * pp;
			if(ppt>0.010)PacingPulseTriggered=false;
			if(!PacingPulseTriggered)
				if(ppt<0.000205)
				{
					ppc=0;
					PacingPulseTriggered=true;
					PacingIndicationNeeded=true;
				}
		}

		/// <summary>
		/// Pacing for other units: the pulse is sent as flag bits and the duration byte, and only
		/// the overshoot is added here. A pulse fires when t comes within 0.1 ms of the last pulse
		/// time plus pp.
		/// </summary>
		void GetPacing()
		{
			PacingPulseOn=false;
			if(PulsesRequired>0)
			{
				if(Math.Abs(t-pvp-pp)<0.0001)
				{
					PacingPulseOn=true;
					PacingIndicationNeeded=true;
					pvp=t;
				}

				double x=t-pvp;
				if(OTC != 0)if(x>=0)V += (POA * Math.Exp(-x / OTC));

				// The second pulse starts from pap = PD-0.15 (or PD-0.25). For example, with pp=1
				// s and PD=2 ms, it first fires at 0.852 s.
				if(PulsesRequired==2)
				{
					if(Math.Abs(t-pap-pp)<0.0001)
					{
						PacingPulseOn=true;
						PacingIndicationNeeded=true;
						pap=t;
					}
					x = t-pap;
					if(OTC != 0)if(x>=0)	V += (POA * Math.Exp(-x/OTC));
				}
			}
		}

		/// <summary>
		/// Collects received characters and handles only complete messages at the front of the
		/// buffer. 'S' plus 14 characters is a sequence error that switches the output off, a
		/// 7-digit message starting with '2' or '4' is the serial number, and 'N' plus one
		/// character asks for the next packet.
		/// </summary>
		void USBDataPoll(object O, EventArgs e)
		{
 			try{
				while (USB.BytesToRead != 0) USBRxData += (char)USB.ReadChar();

				if (USBRxData != "")
				{
					USBC = USBRxData[0];
					USBL = USBRxData.Length;

					if (USBC == 'S' && USBL>14)
					{
						USBRemoveData(15);
						SeqErrorCounter++;
						if(!SeqErrorOccured)
						{
							MainOutput[0].Checked=true;
							Change();
						}
						SeqErrorOccured=true;
					}
					
					if (USBC=='2' && USBL>6)
					{
						SerialNo=Convert.ToInt32(USBRxData.Substring(0, 7));
						// A serial number whose last three digits are 999 marks a unit with
						// reversed terminals.
						if(SerialNo.ToString().Substring(4, 3)=="999")ReversedTerminals=true;
						DebugBox.Text="Test Unit s/n "+USBRxData.Substring(0, 4)+"-"+USBRxData.Substring(4, 3)+" detected";
						USBRemoveData(7);
					}
					if (USBC=='4' && USBL>6)
					{
						// A '4' message sets Version4 mode and always uses reversed terminals.
						Version4=true;
						
						
						SerialNo=Convert.ToInt32(USBRxData.Substring(0, 7));
						ReversedTerminals=true;
						DebugBox.Text="Test Unit s/n "+USBRxData.Substring(0, 4)+"-"+USBRxData.Substring(4, 3)+" detected";
						USBRemoveData(7);
					}
					
					if (USBC == 'N' && USBL>1)
					{
						SeqErrorOccured=false;
						if(ECGGoing)SendNextPacket();
						USBRemoveData(2);
					}
				}
			}
 			catch{}
		}
		
		/// <summary>
		/// Drops the first L characters of the receive buffer.
		/// </summary>
		void USBRemoveData(int L)
		{
			USBRxData = USBRxData.Substring(L, USBRxData.Length-L);
		}
		
		/// <summary>
		/// The selected mm/mV sets YS; the axis spans 0 to 2*YS with the trace centred at YS. For
		/// example, 10 mm/mV gives YS=2 and an axis from 0 to 4.
		/// </summary>
		void UpdateGraphScale(object O, EventArgs e)
		{
			Axis axis=GraphControl.GraphPane.YAxis;
			YS=2;
			if(Graph4.Checked)YS=5;
			if(Graph20.Checked)YS=1;
			axis.Scale.Max=2*YS;
			axis.Scale.Min=0;
			axis.Scale.MajorStep=1;
			axis.Scale.MinorStep=.5;
			axis.MinorGrid.IsVisible=true;
			axis.MajorGrid.IsVisible=true;
			axis.MinorGrid.Color=Color.Pink;
			axis.MajorGrid.Color=Color.Pink;
			axis.IsAxisSegmentVisible=false;
			axis.MinorGrid.DashOff=1;
			axis.MinorGrid.DashOn=5;
			axis.MajorGrid.DashOff=0;
			axis.MajorGrid.DashOn=10;
			ResetGraph();
			GraphControl.Invalidate();
		}
		
		/// <summary>
		/// Picks the smallest range that holds max, then lets later rules override it in order. For
		/// example, max=2 gives 2.5, but DC variable, the dynamic-range test or IBP forces 5.
		/// </summary>
		void UpdateRange(double max)
		{
			max=Math.Abs(max);
			Range=1.25;
			if(max>1.25)Range=2.5;
			if(max>2.5)Range=5;
			if(PacingAmp.Value!=0)Range=2.5;
			if(DCVariable.Checked)Range=5;
			if(Check2mVdc)Range=2.5;
			if(DynamicRangeTest.Checked)Range=5;
			if(IBPOn)Range=5;
			
			if(Function=="ECG 2-27"&&AAMIDriftTest.Checked)Range=5;
			if(Function=="IEC227W")
			{
				if(SpecialWaveFormNo==8)Range=5; else Range=2.5;
			}
			if(Function=="IEC251W")
			{
				if(SpecialWaveFormNo==0)Range=1.25;
				if(SpecialWaveFormNo==1)Range=1.25;
				if(SpecialWaveFormNo==2)Range=2.5;
				if(SpecialWaveFormNo==3)Range=5;
			}
			
			if(Range==1.25)Range1.Checked=true;
			if(Range==2.5)Range2.Checked=true;
			if(Range==5)Range5.Checked=true;
			
			if(Version4)Range=5;

			// The byte cast truncates 1.25 to 1 and 2.5 to 2, which gives the range command its
			// code.
			byte[] B = {0,(byte)Range};
			USBWrite64(B);
		}

		/// <summary>
		/// Builds the relay bitmask K from the checkboxes and sends it only when it has changed.
		/// </summary>
		public void SetRelays(object O, EventArgs e)
		{
			if(Version4)
			{
				SetRelaysV4();
			}
			else
			{
				int KPrev=K;
				K=0;
				if(!InputImpedance.Checked)SetK(1);
				if(!DCVariable.Checked)if(DCSetting.Value!=0) //K5 off, RL/N to common
				{
					if(!DCCommon.Checked)SetK(2); //K2 is RL/N to CH B
					else {SetK(2);SetK(3);SetK(5);}
					if(DCSetting.Value==300)SetK(4);
				}
				// With variable DC the offset relays are left off and bit 0 is set instead.
				if(DCVariable.Checked&&!Check2mVdc)SetK(0);
				// While pacing, every earlier relay choice is cleared, and bit 0 is set only for
				// high-range pacing; the lead relays below are still added.
				if(ECGGoing&&PulsesRequired>0)
				{
					K=0;
					if(PacingHighRange)SetK(0);
				}
				if(ECGGoing&&BaseLineOverloadOn)SetK(0);


				// The lead-to-relay mapping depends on the serial number; units from 2010003 on
				// use a fixed table that swaps V1–V6 pairs when the terminals are reversed.
				for(int i=0;i<10;i++)
				{
					if(OutputLead[i].Checked)
					{
						if(SerialNo==2010001)SetK(6+i);
						if(SerialNo==2010002)SetK(6+i);
						if(SerialNo>=2010003)
					  	switch(i)
						{
							case 0:
								SetK(8);
								break;
					
							case 1:
								SetK(9);
								break;

							case 2:
								SetK(10);
								break;

							case 3:
								if(ReversedTerminals)SetK(15);
								else SetK(11);
								break;

							case 4:
								if(ReversedTerminals)SetK(6);
								else SetK(12);
								break;

							case 5:
								if(ReversedTerminals)SetK(14);
								else SetK(13);
								break;

							case 6:
								if(ReversedTerminals)SetK(13);
								else SetK(14);
								break;

							case 7:
								if(ReversedTerminals)SetK(12);
								else SetK(6);
								break;

							case 8:
								if(ReversedTerminals)SetK(11);
								else SetK(15);
								break;

							case 9:
								SetK(16);
								break;
						}
					}
				
					if(i<7)if(OutputZSC[i].Checked)
					{
						if(SerialNo==2010001)SetK(16+i);
						if(SerialNo==2010002)if(i!=7)SetK(16+i);
						if(SerialNo>=2010003)
						switch(i)
						{
							case 0:
								SetK(17);
								break;
					
							case 1:
								SetK(18);
								break;

							case 2:
								SetK(19);
								break;

							case 3:
								if(ReversedTerminals)SetK(22);
								else SetK(20);
								break;

							case 4:
								SetK(21);
								break;

							case 5:
								if(ReversedTerminals)SetK(20);
								else SetK(22);
								break;

							case 6:
								SetK(23);
								break;
						}
					}
				} //i=10

				// The impedance panel has 7 boxes, so the early units' boxes 7 to 9 count as unchecked.
				if(SerialNo==2010002)
				{
					if(OutputZSC[3].Checked)SetK(20);
					if(OutputZSC[5].Checked)SetK(22);
					if(OutputZSC.Length>7&&OutputZSC[7].Checked)SetK(24);
					if(OutputZSC.Length>9&&OutputZSC[9].Checked)SetK(23);
				}
				
				if(K!=KPrev)
				{
					// The three bytes carry bits 16 to 23, 8 to 15 and 0 to 7 of K. For example, K
					// with bits 1 and 8 set gives KH=0, KM=1, KL=2.
					byte KH=Convert.ToByte((K/65536) & 0xFF);
					byte KM=Convert.ToByte((K/256) & 0xFF);
					byte KL=Convert.ToByte(K & 0xFF);
					byte P24=0;
					byte P25=0;
					if(SerialNo==2010001)
					{
						if(OutputZSC.Length>8&&OutputZSC[8].Checked)P24=1;
						if(OutputZSC.Length>9&&OutputZSC[9].Checked)P25=1;
					}
					byte[] B={7,KH,KM,KL,P24,P25};
					USBWrite64(B);
				}
			}
		}
		
		/// <summary>
		/// Relay bitmask for Version4 units: leads 0 and 1 map to bits 5 and 6, and leads 2 to 8
		/// map to bits 8 to 14.
		/// </summary>
		private void SetRelaysV4()
		{
			int KPrev=K;
			K=0;
			if(!InputImpedance.Checked)SetK(1);
			if(!DCVariable.Checked)if(DCSetting.Value!=0) //K5 off, RL/N to common
			{
				if(!DCCommon.Checked)SetK(2); //K2 is RL/N to CH B
				else {SetK(2);SetK(3);}
				if(DCSetting.Value==300)SetK(4);
			}
			if(DCVariable.Checked)SetK(0);
			if(ECGGoing&&PulsesRequired>0)
			{
				K=0;
				if(PacingHighRange)SetK(0);
			}
			if(ECGGoing&&BaseLineOverloadOn)SetK(0);
			for(int i=0;i<2;i++)if(OutputLead[i].Checked)SetK(5+i);
			for(int i=2;i<9;i++)if(OutputLead[i].Checked)SetK(6+i);

			
			if(K!=KPrev)
			{
				byte KH=Convert.ToByte((K/65536) & 0xFF);
				byte KM=Convert.ToByte((K/256) & 0xFF);
				byte KL=Convert.ToByte(K & 0xFF);
				byte P24=0;
				byte P25=0;
				byte[] B={7,KH,KM,KL,P24,P25};
				USBWrite64(B);
			}
		}
		
		/// <summary>
		/// Sends a channel B DC offset only when pacing is off and variable DC is on; it resends
		/// only when variable DC was just turned on or its value changed. With variable DC off and
		/// no pacing, command 6 is sent instead.
		/// </summary>
		void SetDCOffset()
		{
			bool DCPrev=DCVariableOn;
			if(Version4)
			{
				Range=5;
				if(PulsesRequired > 0)Range=4;
			}
			
			if(PulsesRequired == 0)
			if(DCVariable.Checked)
			{
				DCVariableOn=true;
				UpdateRange(1);
				if(Version4)Range=4;
				double V=(double)DCSetting.Value;
				if(!DCPrev || !(DCVariablePrev==V))
				{
					// For example, 300 mV normally gives 300/1400*2000+2048 ≈ 2476.6, while
					// Version4 units use a 1000 mV full scale.
					if(Check2mVdc)V=V/2.5*2000*1.0158+2048;else V=V/1400*2000+2048;
					if(Version4)V=(double)(DCSetting.Value)/1000*2000+2048;
					byte[] B={ChBOut,High(V),Low(V)};
					USBWrite64(B);
				}
				DCVariablePrev=(double)DCSetting.Value;
			}	
			if(!DCVariable.Checked && PulsesRequired == 0)
			{
				byte[] B={6};
				USBWrite64(B);
			}

		}

		/// <summary>
		/// Sets bit P of the relay mask; bits are only cleared by resetting K.
		/// </summary>
		void SetK(int P)
		{
			K |= 1<<P;
		}

		/// <summary>
		/// Variable DC allows ±1000 in steps of 5 and turns pacing off; fixed DC allows only -300,
		/// 0 and 300.
		/// </summary>
		void DCVariable_CheckedChanged(object O, EventArgs e)
		{
			if(DCVariable.Checked)
			{
				DCSetting.Maximum=1000;
				DCSetting.Minimum=-1000;
				DCSetting.Increment=5;
				PacingAmp.Value=0;
			}
			else
			{
				DCSetting.Maximum=300;
				DCSetting.Minimum=-300;
				DCSetting.Increment=300;
				DCSetting.Value=0;
			}
		}

		/// <summary>
		/// FreqHz and FreqBPM update each other. NumericUpDown raises ValueChanged only when the
		/// value actually changes, so the pair settles after one round.
		/// </summary>
		void FreqHzChanged(object sender, EventArgs e)
		{
			FreqBPM.Value=FreqHz.Value*60;
			if(!FreqScanOn)ChangeRequested(this, null);
		}

		void FreqBPMChanged(object sender, EventArgs e)
		{
		 	// Below 10 BPM the spinner steps by 0.1 with one decimal; from 10 up it steps by 1.
		 	if(FreqBPM.Value<10.01M&&FreqBPM.Increment==1)
			{
				FreqBPM.DecimalPlaces=1;
				FreqBPM.Increment=.1M;
			}
			else if(FreqBPM.Value>9.99M&&FreqBPM.Increment==0.1M)
			{
				FreqBPM.DecimalPlaces=0;
				FreqBPM.Increment=1;
			}

			FreqHz.Value=FreqBPM.Value/60;
			
			// With sync on, the pacing rate follows the heart rate only while it lies between 10
			// and 300 BPM.
			if(PacingSyncStatus.Checked)if(FreqBPM.Value<300)if(FreqBPM.Value>10)PacingRate.Value=FreqBPM.Value;
			if(!FreqScanOn)ChangeRequested(this, null);
		}

		void PacingSyncStatus_CheckedChanged(object O, EventArgs e)
		{
			PacingRate.Enabled=!PacingSyncStatus.Checked;
			FreqBPMChanged(this, null);
		}

		/// <summary>
		/// Starts a sine scan. Fd is the change per 0.2 ms sample, for example (150-0.67)/30/5000 ≈
		/// 0.000996 Hz per sample for 30 s. Unchecking restores the controls and leaves the last
		/// scanned frequency in FreqHz.
		/// </summary>
		void FreqScan1_CheckedChanged(object sender, EventArgs e)
		{
			if(FreqScan1.Checked)
			{
				FreqScan3.Checked=false;
				FreqHz.Enabled=false;
				FreqBPM.Enabled=false;
				ScanStartFreq.Enabled=false;
				ScanStopFreq.Enabled=false;
				ScanDuration.Enabled=false;
				FreqScanOn=true;
				FreqHz.Value=ScanStartFreq.Value;
				Ffinal = (double)ScanStopFreq.Value;
				Fstart = (double)ScanStartFreq.Value;
				double n=(double)ScanDuration.Value;
 				Fd =(Ffinal-Fstart)/n/5000;
				MainOutput[1].Checked=true;
				Change();
			}
			else
			{
				FreqHz.Enabled=true;
				FreqBPM.Enabled=true;
				ScanStartFreq.Enabled=true;
				ScanStopFreq.Enabled=true;
				ScanDuration.Enabled=true;
				FreqScanOn=false;
				FreqHz.Value=(decimal)F;
			}
		}

		/// <summary>
		/// ECG scan from 0.05 to 0.5 Hz: 0.45/3E-6 gives 150000 samples, which is 30 s at 5 kHz.
		/// </summary>
		void FreqScan3_CheckedChanged(object sender, EventArgs e)
		{
			if(FreqScan3.Checked)
			{
				FreqScan1.Checked=false;
				FreqHz.Enabled=false;
				FreqBPM.Enabled=false;
				FreqScanOn=true;
				FreqHz.Value=0.05M;
				Fd=3E-6;
				Ffinal=0.5;
				MainOutput[7].Checked=true;
				Change();
			}
			else
			{
				FreqHz.Enabled=true;
				FreqBPM.Enabled=true;
				FreqScanOn=false;
			}
		}

		/// <summary>
		/// The mains-frequency radio buttons also call this handler, so picking a new frequency
		/// during the test sets F again.
		/// </summary>
		void Baseline1V_CheckedChanged(object sender, EventArgs e)
		{
			// The baseline reset test overrides the frequency and amplitude. The channel B
			// command with code 0x8000 is sent alongside.
			if(Baseline1V.Checked)
			if(MainOutput[1].Checked)
			{//Sine
				// If no mains button is checked, F keeps its previous value.
				if(N50Hz.Checked)F=50;
				if(N60Hz.Checked)F=60;
				if(N80Hz.Checked)F=80;
				if(N100Hz.Checked)F=100;
				tp=1/F;
				UpdateRange(2);
				A=1.786;
				if(Version4)A=2.5;
				BaseLineOverloadOn=true;
				SetRelays(this, null);
				byte[] B={ChBOut,128,0};
				USBWrite64(B);
				Amplitude.Enabled=false;
				FreqHz.Enabled=false;
				FreqBPM.Enabled=false;
			}
			else
			{
				Baseline1V.Checked=false;
				MessageBox.Show("Must have Main Function set to sine function first for starting baseline overload test");
			}
			if(!Baseline1V.Checked)
			{
				byte[] B={6};
				USBWrite64(B);
				BaseLineOverloadOn=false;
				Amplitude.Enabled=true;
				FreqHz.Enabled=true;
				FreqBPM.Enabled=true;
				Change();
			}
		}

		/// <summary>
		/// Tries the port named in a text file, or else every port. On each it sends 0xAA, waits
		/// about 5 ms and reads the reply. The first four characters give the unit type, which
		/// decides which outputs stay enabled. The first port that matches starts polling; the
		/// others are closed.
		/// </summary>
		void ConnectToUSB()
		{
			string[] PortName;
			if(File.Exists("c:\\DORVORIX\\SECG_COMPORT.txt")) PortName=new string[]{File.ReadAllText("c:\\DORVORIX\\SECG_COMPORT.txt")};
			else PortName=SerialPort.GetPortNames();
				
			foreach(string P in PortName)
			{
				USB.PortName=P;
		 		try
				{
					USB.Open();
				
					byte[] B = {0xAA};
				 	USBWrite(B);

					DateTime start_time = DateTime.Now;
					long T = start_time.Ticks;
					// 50000 ticks of 100 ns is 5 ms of busy waiting.
					do{start_time = DateTime.Now;} while(start_time.Ticks<T+50000);

					string R= USB.ReadExisting();
					if(R!=null)if(R.Length>4){
						SECGType=R.Substring(0,4);
						if(SECGType=="SECG")
	                      {
	                       InitializeTimer.Start();
	                       USBPollTimer.Tick += USBDataPoll;
	                       USBPollTimer.Start();
	                       return;
	                      }
						if(SECGType=="SEC1")
						{
							for(int i=0;i<OutputLead.Length;i++)OutputLead[i].Enabled=false;
							for(int i=1;i<OutputZSC.Length;i++)OutputZSC[i].Enabled=false;
							InitializeTimer.Start();
	                       	USBPollTimer.Tick += USBDataPoll;
	                       	USBPollTimer.Start();
	                       	return;
						}
						if(SECGType=="SEC3")
						{
							DCCommon.Enabled=false;
							for(int i=3;i<OutputLead.Length;i++)OutputLead[i].Enabled=false;
							for(int i=3;i<OutputZSC.Length;i++)OutputZSC[i].Enabled=false;
							InitializeTimer.Start();
	                       	USBPollTimer.Tick += USBDataPoll;
	                       	USBPollTimer.Start();
	                       	return;
						}
						if(SECGType=="SEC5")
						{
							for(int i=4;i<OutputLead.Length;i++)OutputLead[i].Enabled=false;
							for(int i=4;i<OutputZSC.Length;i++)OutputZSC[i].Enabled=false;
							InitializeTimer.Start();
	                       	USBPollTimer.Tick += USBDataPoll;
	                       	USBPollTimer.Start();
	                       	return;
						}
					}
					
					if(USB.IsOpen)USB.Close();
	              }catch{}
			}
		}
		
		/// <summary>
		/// Builds the main-function radio buttons and the lead and impedance checkboxes in code,
		/// and wires them to ChangeRequested or SetRelays.
		/// </summary>
		void SetUpScreen()
		{
			string[] MainFunctions={"Off","Sine","Triangle","Square","Rectangle Pulse","Triangle Pulse","Exponential","ECG 2-27","Special"};
			string[] Leads={"RA (R)","LA (L)","LL (F)","V1","V2","V3","V4","V5","V6","RL (N)"};
			string[] ZSC={"RA (R)","LA (L)","LL (F)","V1 + V2","V3 + V4","V5 + V6","RL (N)"};
			if(Version4)
			{
				Leads=new string[9]{"RA (R)","LA (L)","LL (F)","V1","V2","V3","V4","V5","V6"};
			}
			
			
			//Main functions
			MainOutput=new RadioButton[MainFunctions.Length];
			
			int n=0;
			foreach(string Function in MainFunctions)
			{
				MainOutput[n]=new RadioButton();
				RadioButton button=MainOutput[n];
				MainFunctionPanel.Controls.Add(button);
 				// Extra vertical offsets leave gaps between the function groups.
 				int y=5; if(Function=="Rectangle Pulse")y=60;
				if(Function=="Triangle Pulse")y=60;
				if(Function=="Exponential")y=60;
				if(Function=="ECG 2-27")y=66;
				if(Function=="Special")y=86;
				button.Location=new Point(5, n*24+y);
				button.Font=DCVariable.Font;
				button.Text=Function;
				button.Click+=ChangeRequested;
				if(Function=="Off")button.Checked=true;
				n++;
			}
			
			//Impedance on/off
			if(!Version4)
			{
				for(int i=0;i<7;i++)
				{
					OutputZSC[i]=new CheckBox();
					CheckBox box=OutputZSC[i];
					LeadImpedance.Controls.Add(box);
					box.Text=ZSC[i];
					box.Location=new Point(5, i*20+5);
					box.Click+=SetRelays;
				}
			}
			
			//Outputs
			for(int i=0;i<10;i++)
			{
				OutputLead[i]=new CheckBox();
				CheckBox box=OutputLead[i];
				LeadOutput.Controls.Add(box);
				box.Text=Leads[i];
				if(i==0)box.Checked=true;
				box.Location=new Point(5, i*20+5);
				box.Click+=SetRelays;
			}
			if(!Version4)
			{
				try
				{
					if(File.Exists("c:\\DORVORIX\\SECG_OutputRelayDefault.txt"))
					{
						string Default;
						Default=File.ReadAllText("c:\\DORVORIX\\SECG_OutputRelayDefault.txt");
						// Each '1' in the stored default string checks the impedance box at the
						// same index.
						for(int i=0;i<Default.Length;i++) if(Default[i]=='1')OutputZSC[i].Checked=true;
					}
				}catch{}
			}
			
			//Adding click handlers
			PacingSinglePulse.Click+=ChangeRequested;
			PacingDouble150ms.Click+=ChangeRequested;
			PacingDouble250ms.Click+=ChangeRequested;

			InputImpedance.Click+=SetRelays;
			
			DCVariable.Click+=ChangeRequested;
			DCCommon.Click+=SetRelays;

			PacingDuration.ValueChanged+=ChangeRequested;

			//Defaults for special
			SelectedSpecialWaveform.Text="CAL05000 (1mVpp)";
			SpecialWaveForm="IEC251W";
			SpecialWaveFormNo=0;

		}
		
		/// <summary>
		/// Loads the embedded waveform tables. The first line of the calibration file is skipped,
		/// and the first six characters of each of the next 1000 lines are read; a list file then
		/// names the ten IEC227W resources.
		/// </summary>
		void GetCTSWaveforms()
		{
			Attachments=Assembly.GetExecutingAssembly();
			StreamReader CTSWave= new StreamReader(Attachments.GetManifestResourceStream("SingleChannelECG.CAL50000.CYC"));
				CTSWave.ReadLine();
				for(int i=0;i<1000;i++)IEC251W[3,i]=Convert.ToInt32((CTSWave.ReadLine()).Substring(0,6));
				CTSWave.Close();
			for(int j=0;j<1000;j++)IEC251W[0,j]=(int)(IEC251W[3,j]/10.0);
			for(int j=0;j<1000;j++)IEC251W[1,j]=(int)(IEC251W[3,j]/5.0);
			for(int j=0;j<1000;j++)IEC251W[2,j]=(int)(IEC251W[3,j]/2.5);
			
			string[] Files= new string[10];
			CTSWave= new StreamReader(Attachments.GetManifestResourceStream("SingleChannelECG.aamiFileList.txt"));
			for(int j=0;j<10;j++)Files[j]=CTSWave.ReadLine();
			CTSWave.Close();
			
			for(int f=0;f<10;f++)
			{
				CTSWave= new StreamReader(Attachments.GetManifestResourceStream("SingleChannelECG."+Files[f]));
				for(int i=0;i<66000;i++)
				{
					IEC227W[f,i]=Convert.ToInt32(CTSWave.ReadLine());
					// The length is taken from the line count; for example, 7200 lines give 10 s.
					if(CTSWave.EndOfStream){IEC227WL[f]=(i+1)/720.0;break;}
				}
				CTSWave.Close();
			}
		}

		/// <summary>
		/// Command 8 asks for the serial number, which comes back as a '2' or '4' message.
		/// </summary>
		void GetSerialNo()
		{
			byte[] B={8};
			USBWrite(B);
		}

		/// <summary>
		/// Curve 0 is the waveform and curve 1 the pacing markers; SendNextPacket and ResetGraph
		/// rely on this order.
		/// </summary>
		void AddGraphs()
		{
			GraphControl=new ZedGraphControl();
			Controls.Add(GraphControl);
			GraphControl.Location=new Point(12, 385);
			GraphControl.Size=new Size(560,180);
			GraphControl.ScrollGrace=0;
			GraphControl.ScrollMaxX=0;
			GraphControl.ScrollMaxY=0;
			GraphControl.ScrollMaxY2=0;
			GraphControl.ScrollMinX=0;
			GraphControl.ScrollMinY=0;
			GraphControl.ScrollMinY2=0;
			GraphPane GP=GraphControl.GraphPane;
			ZedGraph.Label Graph=GraphControl.GraphPane.Title;
			ZedGraph.Label XA=GraphControl.GraphPane.XAxis.Title;
			ZedGraph.Label YA=GraphControl.GraphPane.YAxis.Title;
			LineItem ECG;
			LineItem Pace;

			ECG = GP.AddCurve("", new PointPairList(), Color.Blue		,SymbolType.None);
			Pace= GP.AddCurve("", new PointPairList(), Color.DarkViolet,SymbolType.None);

			Graph.Text="Output";
			YA.Text="mV";
			XA.Text="Time (s)";

			Axis axis=GraphControl.GraphPane.XAxis;
			axis.Scale.Max=5;
			axis.Scale.MajorStep=1;
			axis.Scale.MinorStep=.2;
			axis.MinorGrid.IsVisible=true;
			axis.MinorGrid.DashOff=1;
			axis.MinorGrid.DashOn=5;
			axis.MinorGrid.Color=Color.Pink;
			axis.MajorGrid.IsVisible=true;
			axis.MajorGrid.DashOff=0;
			axis.MajorGrid.DashOn=10;
			axis.MajorGrid.Color=Color.Pink;
			
			UpdateGraphScale(this, null);
		}
		
		/// <summary>
		/// Writes only when the port is open; write exceptions are dropped.
		/// </summary>
		public void USBWrite(byte[] B)
		{
			if(USB.IsOpen)
			{
					try
				{
					// Written at once: under Mono, BeginWrite waits for the EndWrite of the previous
					// write, and USBWrite64's reused buffer could change before it went out.
					USB.Write(B, 0, B.Length);
				}
				catch{}
			}
		}
		
		void USBWrite(char C)
		{
			byte[] B = {(byte)C};
			USBWrite(B);
		}
		
		void USBWrite(byte B)
		{
			byte[] A = {B};
			USBWrite(A);
		}
		
		void USBWrite(byte B0, byte B1)
		{
			byte[] A = {B0,B1};
			USBWrite(A);
		}
		
		void USBWrite(byte B0, byte B1, byte B2)
		{
			byte[] A = {B0,B1,B2};
			USBWrite(A);
		}
		
		void USBWrite(byte B0, byte B1, byte B2, byte B3)
		{
			byte[] A = {B0,B1,B2,B3};
			USBWrite(A);
		}
		
		/// <summary>
		/// Copies the command into the fixed 64-byte buffer and sends all 64 bytes.
		/// </summary>
		public void USBWrite64(byte[] B)
		{
			for(int n=0;n<B.Length;n++)USBTxBuffer[n]=B[n];
			USBWrite(USBTxBuffer);
		}
		
		/// <summary>
		/// Returns 0 and shows a message for values outside 0 to 65535; for example, 2848 gives 11.
		/// </summary>
		byte High(double D)
		{
			byte B=0;
			
			if(D<65536 && D>=0) B=Convert.ToByte((int)D/256); else MessageBox.Show("Overflow in high byte conversion");
			
			return B;
		}
		
		/// <summary>
		/// Keeps the low 8 bits of the integer part; for example, 2848 gives 32.
		/// </summary>
		byte Low(double D)
		{
			return Convert.ToByte(((int)D)&0xFF);
		}
		
		/// <summary>
		/// Turns on relays 0 to 5 one after another, adding one each second and keeping the earlier
		/// ones on.
		/// </summary>
		void CheckRelays_Click(object O, EventArgs e)
		{
			K=0;
			for(int n=0;n<6;n++)
			{
				SetK(n);
				byte KH=Convert.ToByte((K/65536) & 0xFF);
				byte KM=Convert.ToByte((K/256) & 0xFF);
				byte KL=Convert.ToByte(K & 0xFF);
				byte P24=0;
				byte P25=0;

				if(n==24)P24=1;
				if(n==25)P25=1;
				byte[] B={7,KH,KM,KL,P24,P25};
				USBWrite64(B);
				Delayms(1000);
			}
		}

		/// <summary>
		/// Busy-waits DT milliseconds (10000 ticks each), so the UI does not respond during the
		/// wait.
		/// </summary>
		private void Delayms(long DT)
		{
			DT*=10000;
			DateTime start_time = DateTime.Now;
			long T = start_time.Ticks;
			do{start_time = DateTime.Now;} while(start_time.Ticks-T<DT);
		}

		/// <summary>
		/// The dialog gets this form through its SECG field and sets the special waveform fields
		/// before Change uses them.
		/// </summary>
		void OpenSpecialWaveforms_Click(object sender, EventArgs e)
		{
			SpecialWaveforms SW=new SpecialWaveforms(SECGType=="SEC1");
			SW.SECG=this;
			SW.ShowDialog();
			SW.Close();
		}
		
		void PacAuto_Click(object sender, EventArgs e)
		{
			AutocyclePacing APAC=new AutocyclePacing("ACP");
			APAC.SECG=this;
			APAC.ShowDialog();
			APAC.Close();
		}
		
		void AutoHeartRate_Click(object sender, EventArgs e)
		{
			AutocyclePacing APAC=new AutocyclePacing("AHR");
			APAC.SECG=this;
			APAC.ShowDialog();
			APAC.Close();
		}
		
		/// <summary>
		/// Redraws the graph and shows the sequence-error warning, then clears the error state and
		/// the receive buffer. It also replays a Change that arrived while one was running.
		/// </summary>
		void GraphUpdateTimer_Tick(object sender, EventArgs e)
		{
			if(GraphControl!=null)GraphControl.Invalidate();
			if(SeqErrorOccured && !SeqErrMessageShown)
			{
				SeqErrMessageShown=true;
				MessageBox.Show(
					"This means USB Module detected a loss of streaming data. \n\n"+
					"DORVORIX's software streams the data via USB in 300ms packets  \n "+
					"\n"+
					"This warning may occur if the host PC is under heavy load or \n"+
					"due to screen savers or other time based tasks. \n"+
					"\n"+
					"To avoid this error limit the PC tasks such as virus checking, \n"+
					"screen savers and the like.",
					"Warning: Sequence Error"
				);
				SeqErrMessageShown=false;
				SeqErrorOccured=false;
				SeqErrorCounter=0;
				USBRxData="";
			}
			if(ChangeCallbackNeeded)
			{
				ChangeCallbackNeeded=false;
				Change();
			}
		}
		
		/// <summary>
		/// Runs every 600 ms until an open port has reported a serial number, or at once when no
		/// port is open. It then stops itself and sets up the relays and the Version4 screen.
		/// </summary>
		void InitializeTimer_Tick(object sender, EventArgs e)
		{
			if(USB.IsOpen)if(SerialNo==0)return;
			InitializeTimer.Enabled=false;
			if(!USB.IsOpen)
			{
				MessageBox.Show(
					"Unable to find DORVORIX's Single Channel ECG USB Module \n \n"+
					"   Software will now run simulation mode \n \n"+
					"   If the USB Module is connected to a USB port, and \n"+
					"   the driver is properly installed:\n"+
					"   - close DORVORIX software\n"+
					"   - disconnect the Test Unit from the USB port\n"+
					"   - reconnect the Test Unit to the USB port\n"+
					"     (if it is a new USB port, allow the PC time to recognize)\n"+
					"   - then restart DORVORIX software \n"+
					" \n"+
					"If the problem remains please email equipment@ecgvendor.example",
					"MESSAGE: USB Module Not Found"
				);
				Text+="      *** SIMULATION MODE *** ";
			}
			SetRelays(this, null);
			USBRxData="";
			SetUpScreenforVersion4();
		}

		void DebugButton_Click(object sender, EventArgs e)
		{
			DebugBox.Text=V.ToString()+"   "+Range.ToString();
		}

		/// <summary>
		/// The calibration dialog may set Check2mVdc; it is cleared after the dialog closes.
		/// </summary>
		void CalibrateButton_Click(object sender, System.EventArgs e)
		{
			CalibrationForm calibrationForm;
			calibrationForm=new CalibrationForm(Version4);
			calibrationForm.SECG=this;
			calibrationForm.ShowDialog();

			Check2mVdc=false;
			calibrationForm.Close();
		}

		/// <summary>
		/// Stores the impedance boxes as a string of '0'/'1' characters, which SetUpScreen reads
		/// back at start-up.
		/// </summary>
		void ElectrodeImpedanceStoreDefaultButton_Click(object sender, EventArgs e)
		{
			string ImpDef="";
			foreach(CheckBox r in OutputZSC)
			{
				if(r.Checked)ImpDef=ImpDef+"1";
				else ImpDef=ImpDef+"0";
			}
			try{File.WriteAllText("c:\\DORVORIX\\SECG_OutputRelayDefault.txt",ImpDef);}
			catch{MessageBox.Show("Could not save default file", "Error");}
		}
		
		void DynamicRangeTest_CheckedChanged(object sender, EventArgs e)
		{
			ChangeRequested(this, null);
		}

		/// <summary>
		/// Sets the output to Off and sends 'C' to the unit, then waits 200 ms before the port is
		/// disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components!=null )
			{
				ECGGoing=false;
				MainOutput[0].Checked=true;
				byte[] B={(byte)'C'};
				USBWrite(B);
				Delayms(200);
				try
				{
					components.Dispose();
				}
				catch{}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the designer layout and wires the spinner and checkbox events to ChangeRequested,
		/// FreqHzChanged, FreqBPMChanged and the other handlers.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleChannelECG));
			PulseWidth = new NumericUpDown();
			FreqBPM = new NumericUpDown();
			FreqHz = new NumericUpDown();
			label4 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			Amplitude = new NumericUpDown();
			USB = new SerialPort(components);
			QRSDuration = new NumericUpDown();
			label7 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			TWaveAmp = new NumericUpDown();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			label12 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			PacingAmp = new NumericUpDown();
			groupBox2 = new GroupBox();
			PacingDouble250ms = new RadioButton();
			PacingDouble150ms = new RadioButton();
			PacingSinglePulse = new RadioButton();
			panel2 = new Panel();
			PacingSyncStatus = new CheckBox();
			PacingDuration = new NumericUpDown();
			PacingRate = new NumericUpDown();
			label31 = new System.Windows.Forms.Label();
			label22 = new System.Windows.Forms.Label();
			label23 = new System.Windows.Forms.Label();
			label30 = new System.Windows.Forms.Label();
			PacingOvershootTC = new NumericUpDown();
			label15 = new System.Windows.Forms.Label();
			label14 = new System.Windows.Forms.Label();
			panel1 = new Panel();
			panel3 = new Panel();
			label24 = new System.Windows.Forms.Label();
			MainFunctionPanel = new Panel();
			SelectedSpecialWaveform = new System.Windows.Forms.Label();
			OpenSpecialWaveforms = new Button();
			label29 = new System.Windows.Forms.Label();
			label16 = new System.Windows.Forms.Label();
			label17 = new System.Windows.Forms.Label();
			LeadOutput = new Panel();
			LeadImpedance = new Panel();
			label48 = new System.Windows.Forms.Label();
			ElectrodeImpedanceStoreDefaultButton = new Button();
			label36 = new System.Windows.Forms.Label();
			label18 = new System.Windows.Forms.Label();
			label19 = new System.Windows.Forms.Label();
			panel4 = new Panel();
			Range5 = new RadioButton();
			Range2 = new RadioButton();
			Range1 = new RadioButton();
			label20 = new System.Windows.Forms.Label();
			panel5 = new Panel();
			Graph4 = new RadioButton();
			Graph10 = new RadioButton();
			Graph20 = new RadioButton();
			label21 = new System.Windows.Forms.Label();
			WDT = new Timer(components);
			panel6 = new Panel();
			DCCommon = new CheckBox();
			DCVariable = new CheckBox();
			label27 = new System.Windows.Forms.Label();
			DCSetting = new NumericUpDown();
			label26 = new System.Windows.Forms.Label();
			label25 = new System.Windows.Forms.Label();
			label28 = new System.Windows.Forms.Label();
			panel7 = new Panel();
			InputImpedance = new CheckBox();
			panel8 = new Panel();
			AAMIDriftTest = new CheckBox();
			panel10 = new Panel();
			DynamicRAmp = new NumericUpDown();
			label49 = new System.Windows.Forms.Label();
			DynamicRangeTest = new CheckBox();
			DynamicRFreq = new NumericUpDown();
			label38 = new System.Windows.Forms.Label();
			label46 = new System.Windows.Forms.Label();
			label50 = new System.Windows.Forms.Label();
			label37 = new System.Windows.Forms.Label();
			MainsNoiseAmp = new NumericUpDown();
			panel9 = new Panel();
			ScanDuration = new NumericUpDown();
			FreqScan3 = new CheckBox();
			ScanStopFreq = new NumericUpDown();
			Label200 = new System.Windows.Forms.Label();
			ScanStartFreq = new NumericUpDown();
			label33 = new System.Windows.Forms.Label();
			label34 = new System.Windows.Forms.Label();
			ScanFreqHz = new TextBox();
			ScanFreqBPM = new TextBox();
			FreqScan1 = new CheckBox();
			label40 = new System.Windows.Forms.Label();
			label39 = new System.Windows.Forms.Label();
			label41 = new System.Windows.Forms.Label();
			label43 = new System.Windows.Forms.Label();
			label44 = new System.Windows.Forms.Label();
			label42 = new System.Windows.Forms.Label();
			label45 = new System.Windows.Forms.Label();
			N80Hz = new RadioButton();
			N100Hz = new RadioButton();
			N60Hz = new RadioButton();
			N50Hz = new RadioButton();
			Noise100uV = new CheckBox();
			Baseline1V = new CheckBox();
			label35 = new System.Windows.Forms.Label();
			label47 = new System.Windows.Forms.Label();
			DebugButton = new Button();
			label32 = new System.Windows.Forms.Label();
			PacAuto = new Button();
			AutoHeartRate = new Button();
			GraphUpdateTimer = new Timer(components);
			InitializeTimer = new Timer(components);
			DebugBox = new TextBox();
			USBPollTimer = new Timer(components);
			DACCompRead = new Button();
			DACCompA = new Button();
			UseDACComp = new CheckBox();
			ChBCompStart = new Button();
			CalibrateButton = new Button();
			((System.ComponentModel.ISupportInitialize)(PulseWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(FreqBPM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(FreqHz)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(Amplitude)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(QRSDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(TWaveAmp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PacingAmp)).BeginInit();
			groupBox2.SuspendLayout();
			panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(PacingDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PacingRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(PacingOvershootTC)).BeginInit();
			panel1.SuspendLayout();
			panel3.SuspendLayout();
			MainFunctionPanel.SuspendLayout();
			LeadImpedance.SuspendLayout();
			panel4.SuspendLayout();
			panel5.SuspendLayout();
			panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(DCSetting)).BeginInit();
			panel7.SuspendLayout();
			panel8.SuspendLayout();
			panel10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(DynamicRAmp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(DynamicRFreq)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(MainsNoiseAmp)).BeginInit();
			panel9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(ScanDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(ScanStopFreq)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(ScanStartFreq)).BeginInit();
			this.SuspendLayout();
			// 
			// PulseWidth
			// 
			PulseWidth.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			PulseWidth.Increment = new decimal(new int[] {10, 0, 0, 0});
			PulseWidth.Location = new Point(18, 32);
			PulseWidth.Maximum = new decimal(new int[] {300, 0, 0, 0});
			PulseWidth.Minimum = new decimal(new int[] {2, 0, 0, 0});
			PulseWidth.Name = "PulseWidth";
			PulseWidth.Size = new Size(73, 26);
			PulseWidth.TabIndex = 6;
			PulseWidth.TextAlign = HorizontalAlignment.Right;
			PulseWidth.Value = new decimal(new int[] {100, 0, 0, 0});
			PulseWidth.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// FreqBPM
			// 
			FreqBPM.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			FreqBPM.Location = new Point(21, 105);
			FreqBPM.Maximum = new decimal(new int[] {30000, 0, 0, 0});
			FreqBPM.Minimum = new decimal(new int[] {3, 0, 0, 0});
			FreqBPM.Name = "FreqBPM";
			FreqBPM.Size = new Size(73, 26);
			FreqBPM.TabIndex = 2;
			FreqBPM.Tag = "N";
			FreqBPM.TextAlign = HorizontalAlignment.Right;
			FreqBPM.Value = new decimal(new int[] {60, 0, 0, 0});
			FreqBPM.ValueChanged += new EventHandler(FreqBPMChanged);
			// 
			// FreqHz
			// 
			FreqHz.DecimalPlaces = 2;
			FreqHz.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			FreqHz.Location = new Point(21, 73);
			FreqHz.Maximum = new decimal(new int[] {500, 0, 0, 0});
			FreqHz.Minimum = new decimal(new int[] {5, 0, 0, 131072});
			FreqHz.Name = "FreqHz";
			FreqHz.Size = new Size(73, 26);
			FreqHz.TabIndex = 1;
			FreqHz.Tag = "N";
			FreqHz.TextAlign = HorizontalAlignment.Right;
			FreqHz.Value = new decimal(new int[] {1, 0, 0, 0});
			FreqHz.ValueChanged += new EventHandler(FreqHzChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label4.Location = new Point(95, 110);
			label4.Name = "label4";
			label4.Size = new Size(37, 16);
			label4.TabIndex = 1;
			label4.Text = "BPM";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label6.Location = new Point(239, 56);
			label6.Name = "label6";
			label6.Size = new Size(44, 16);
			label6.TabIndex = 1;
			label6.Text = "mVpp";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label5.Location = new Point(97, 37);
			label5.Name = "label5";
			label5.Size = new Size(26, 16);
			label5.TabIndex = 1;
			label5.Text = "ms";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label3.Location = new Point(95, 78);
			label3.Name = "label3";
			label3.Size = new Size(24, 16);
			label3.TabIndex = 1;
			label3.Text = "Hz";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new Point(18, 54);
			label2.Name = "label2";
			label2.Size = new Size(72, 16);
			label2.TabIndex = 1;
			label2.Text = "Frequency";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label1.Location = new Point(18, 6);
			label1.Name = "label1";
			label1.Size = new Size(68, 16);
			label1.TabIndex = 1;
			label1.Text = "Amplitude";
			// 
			// Amplitude
			// 
			Amplitude.DecimalPlaces = 2;
			Amplitude.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Amplitude.Increment = new decimal(new int[] {1, 0, 0, 65536});
			Amplitude.Location = new Point(21, 25);
			Amplitude.Maximum = new decimal(new int[] {10, 0, 0, 0});
			Amplitude.Minimum = new decimal(new int[] {10, 0, 0, -2147483648});
			Amplitude.Name = "Amplitude";
			Amplitude.Size = new Size(73, 26);
			Amplitude.TabIndex = 0;
			Amplitude.Tag = "N";
			Amplitude.TextAlign = HorizontalAlignment.Right;
			Amplitude.Value = new decimal(new int[] {1, 0, 0, 0});
			Amplitude.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// QRSDuration
			// 
			QRSDuration.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			QRSDuration.Increment = new decimal(new int[] {10, 0, 0, 0});
			QRSDuration.Location = new Point(18, 22);
			QRSDuration.Maximum = new decimal(new int[] {120, 0, 0, 0});
			QRSDuration.Minimum = new decimal(new int[] {5, 0, 0, 0});
			QRSDuration.Name = "QRSDuration";
			QRSDuration.Size = new Size(73, 26);
			QRSDuration.TabIndex = 7;
			QRSDuration.TextAlign = HorizontalAlignment.Right;
			QRSDuration.Value = new decimal(new int[] {100, 0, 0, 0});
			QRSDuration.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label7.Location = new Point(97, 27);
			label7.Name = "label7";
			label7.Size = new Size(26, 16);
			label7.TabIndex = 1;
			label7.Text = "ms";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label8.Location = new Point(97, 87);
			label8.Name = "label8";
			label8.Size = new Size(28, 16);
			label8.TabIndex = 1;
			label8.Text = "mV";
			// 
			// TWaveAmp
			// 
			TWaveAmp.DecimalPlaces = 2;
			TWaveAmp.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			TWaveAmp.Increment = new decimal(new int[] {5, 0, 0, 131072});
			TWaveAmp.Location = new Point(18, 82);
			TWaveAmp.Maximum = new decimal(new int[] {25, 0, 0, 65536});
			TWaveAmp.Name = "TWaveAmp";
			TWaveAmp.Size = new Size(73, 26);
			TWaveAmp.TabIndex = 10;
			TWaveAmp.TextAlign = HorizontalAlignment.Right;
			TWaveAmp.Value = new decimal(new int[] {2, 0, 0, 65536});
			TWaveAmp.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label9.Location = new Point(15, 63);
			label9.Name = "label9";
			label9.Size = new Size(59, 16);
			label9.TabIndex = 1;
			label9.Text = "T Wave ";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label10.Location = new Point(18, 5);
			label10.Name = "label10";
			label10.Size = new Size(93, 16);
			label10.TabIndex = 1;
			label10.Text = "QRS Duration ";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label11.Location = new Point(15, 13);
			label11.Name = "label11";
			label11.Size = new Size(79, 16);
			label11.TabIndex = 1;
			label11.Text = "Pulse Width";
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label12.Location = new Point(226, 29);
			label12.Name = "label12";
			label12.Size = new Size(28, 16);
			label12.TabIndex = 1;
			label12.Text = "mV";
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label13.Location = new Point(134, 5);
			label13.Name = "label13";
			label13.Size = new Size(113, 16);
			label13.TabIndex = 1;
			label13.Text = "Pacing Amplitude";
			// 
			// PacingAmp
			// 
			PacingAmp.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			PacingAmp.Increment = new decimal(new int[] {2, 0, 0, 0});
			PacingAmp.Location = new Point(151, 24);
			PacingAmp.Maximum = new decimal(new int[] {700, 0, 0, 0});
			PacingAmp.Minimum = new decimal(new int[] {700, 0, 0, -2147483648});
			PacingAmp.Name = "PacingAmp";
			PacingAmp.Size = new Size(73, 26);
			PacingAmp.TabIndex = 8;
			PacingAmp.TextAlign = HorizontalAlignment.Right;
			PacingAmp.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(PacingDouble250ms);
			groupBox2.Controls.Add(PacingDouble150ms);
			groupBox2.Controls.Add(PacingSinglePulse);
			groupBox2.Location = new Point(398, -3);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(139, 90);
			groupBox2.TabIndex = 6;
			groupBox2.TabStop = false;
			// 
			// PacingDouble250ms
			// 
			PacingDouble250ms.AutoSize = true;
			PacingDouble250ms.Location = new Point(6, 53);
			PacingDouble250ms.Name = "PacingDouble250ms";
			PacingDouble250ms.Size = new Size(116, 32);
			PacingDouble250ms.TabIndex = 1;
			PacingDouble250ms.Text = "Double pulse \r\n(250ms advanced)";
			PacingDouble250ms.UseVisualStyleBackColor = true;
			// 
			// PacingDouble150ms
			// 
			PacingDouble150ms.AutoSize = true;
			PacingDouble150ms.Location = new Point(7, 25);
			PacingDouble150ms.Name = "PacingDouble150ms";
			PacingDouble150ms.Size = new Size(116, 32);
			PacingDouble150ms.TabIndex = 1;
			PacingDouble150ms.Text = "Double pulse \r\n(150ms advanced)";
			PacingDouble150ms.UseVisualStyleBackColor = true;
			// 
			// PacingSinglePulse
			// 
			PacingSinglePulse.AutoSize = true;
			PacingSinglePulse.Checked = true;
			PacingSinglePulse.Location = new Point(7, 7);
			PacingSinglePulse.Name = "PacingSinglePulse";
			PacingSinglePulse.Size = new Size(83, 18);
			PacingSinglePulse.TabIndex = 0;
			PacingSinglePulse.TabStop = true;
			PacingSinglePulse.Text = "Sinlge pulse";
			PacingSinglePulse.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			panel2.BorderStyle = BorderStyle.Fixed3D;
			panel2.Controls.Add(PacingSyncStatus);
			panel2.Controls.Add(PacingDuration);
			panel2.Controls.Add(PacingRate);
			panel2.Controls.Add(label31);
			panel2.Controls.Add(label22);
			panel2.Controls.Add(label23);
			panel2.Controls.Add(groupBox2);
			panel2.Controls.Add(label30);
			panel2.Controls.Add(PacingOvershootTC);
			panel2.Controls.Add(PacingAmp);
			panel2.Controls.Add(TWaveAmp);
			panel2.Controls.Add(QRSDuration);
			panel2.Controls.Add(label10);
			panel2.Controls.Add(label15);
			panel2.Controls.Add(label13);
			panel2.Controls.Add(label14);
			panel2.Controls.Add(label9);
			panel2.Controls.Add(label12);
			panel2.Controls.Add(label8);
			panel2.Controls.Add(label7);
			panel2.Location = new Point(140, 249);
			panel2.Name = "panel2";
			panel2.Size = new Size(544, 133);
			panel2.TabIndex = 8;
			// 
			// PacingSyncStatus
			// 
			PacingSyncStatus.AutoSize = true;
			PacingSyncStatus.Checked = true;
			PacingSyncStatus.CheckState = CheckState.Checked;
			PacingSyncStatus.Location = new Point(405, 93);
			PacingSyncStatus.Name = "PacingSyncStatus";
			PacingSyncStatus.Size = new Size(117, 32);
			PacingSyncStatus.TabIndex = 10;
			PacingSyncStatus.Text = "Synchronised \r\nwith main function ";
			PacingSyncStatus.UseVisualStyleBackColor = true;
			PacingSyncStatus.CheckedChanged += new EventHandler(PacingSyncStatus_CheckedChanged);
			// 
			// PacingDuration
			// 
			PacingDuration.DecimalPlaces = 1;
			PacingDuration.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			PacingDuration.Increment = new decimal(new int[] {1, 0, 0, 65536});
			PacingDuration.Location = new Point(282, 24);
			PacingDuration.Maximum = new decimal(new int[] {2, 0, 0, 0});
			PacingDuration.Minimum = new decimal(new int[] {1, 0, 0, 65536});
			PacingDuration.Name = "PacingDuration";
			PacingDuration.Size = new Size(73, 26);
			PacingDuration.TabIndex = 9;
			PacingDuration.TextAlign = HorizontalAlignment.Right;
			PacingDuration.Value = new decimal(new int[] {20, 0, 0, 65536});
			// 
			// PacingRate
			// 
			PacingRate.Enabled = false;
			PacingRate.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			PacingRate.Increment = new decimal(new int[] {10, 0, 0, 0});
			PacingRate.Location = new Point(282, 82);
			PacingRate.Maximum = new decimal(new int[] {300, 0, 0, 0});
			PacingRate.Minimum = new decimal(new int[] {10, 0, 0, 0});
			PacingRate.Name = "PacingRate";
			PacingRate.Size = new Size(73, 26);
			PacingRate.TabIndex = 12;
			PacingRate.Tag = "N";
			PacingRate.TextAlign = HorizontalAlignment.Right;
			PacingRate.Value = new decimal(new int[] {60, 0, 0, 0});
			PacingRate.ValueChanged += new EventHandler(FreqBPMChanged);
			// 
			// label31
			// 
			label31.AutoSize = true;
			label31.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label31.Location = new Point(278, 63);
			label31.Name = "label31";
			label31.Size = new Size(85, 16);
			label31.TabIndex = 8;
			label31.Text = "Pacing Rate ";
			// 
			// label22
			// 
			label22.AutoSize = true;
			label22.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label22.Location = new Point(278, 5);
			label22.Name = "label22";
			label22.Size = new Size(106, 16);
			label22.TabIndex = 8;
			label22.Text = "Pacing Duration ";
			// 
			// label23
			// 
			label23.AutoSize = true;
			label23.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label23.Location = new Point(360, 29);
			label23.Name = "label23";
			label23.Size = new Size(26, 16);
			label23.TabIndex = 7;
			label23.Text = "ms";
			// 
			// label30
			// 
			label30.AutoSize = true;
			label30.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label30.Location = new Point(356, 87);
			label30.Name = "label30";
			label30.Size = new Size(37, 16);
			label30.TabIndex = 1;
			label30.Text = "BPM";
			// 
			// PacingOvershootTC
			// 
			PacingOvershootTC.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			PacingOvershootTC.Increment = new decimal(new int[] {2, 0, 0, 0});
			PacingOvershootTC.Location = new Point(151, 82);
			PacingOvershootTC.Name = "PacingOvershootTC";
			PacingOvershootTC.Size = new Size(73, 26);
			PacingOvershootTC.TabIndex = 11;
			PacingOvershootTC.TextAlign = HorizontalAlignment.Right;
			PacingOvershootTC.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label15
			// 
			label15.AutoSize = true;
			label15.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label15.Location = new Point(117, 63);
			label15.Name = "label15";
			label15.Size = new Size(159, 16);
			label15.TabIndex = 1;
			label15.Text = "Overshoot Time Constant";
			// 
			// label14
			// 
			label14.AutoSize = true;
			label14.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label14.Location = new Point(230, 87);
			label14.Name = "label14";
			label14.Size = new Size(26, 16);
			label14.TabIndex = 1;
			label14.Text = "ms";
			// 
			// panel1
			// 
			panel1.BorderStyle = BorderStyle.Fixed3D;
			panel1.Controls.Add(PulseWidth);
			panel1.Controls.Add(label11);
			panel1.Controls.Add(label5);
			panel1.Location = new Point(140, 173);
			panel1.Name = "panel1";
			panel1.Size = new Size(143, 70);
			panel1.TabIndex = 7;
			// 
			// panel3
			// 
			panel3.BorderStyle = BorderStyle.Fixed3D;
			panel3.Controls.Add(label1);
			panel3.Controls.Add(FreqBPM);
			panel3.Controls.Add(Amplitude);
			panel3.Controls.Add(FreqHz);
			panel3.Controls.Add(label2);
			panel3.Controls.Add(label4);
			panel3.Controls.Add(label3);
			panel3.Controls.Add(label24);
			panel3.Location = new Point(140, 23);
			panel3.Name = "panel3";
			panel3.Size = new Size(142, 144);
			panel3.TabIndex = 9;
			// 
			// label24
			// 
			label24.AutoSize = true;
			label24.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label24.Location = new Point(97, 30);
			label24.Name = "label24";
			label24.Size = new Size(28, 16);
			label24.TabIndex = 1;
			label24.Text = "mV";
			// 
			// MainFunctionPanel
			// 
			MainFunctionPanel.BorderStyle = BorderStyle.Fixed3D;
			MainFunctionPanel.Controls.Add(SelectedSpecialWaveform);
			MainFunctionPanel.Controls.Add(OpenSpecialWaveforms);
			MainFunctionPanel.Controls.Add(label29);
			MainFunctionPanel.Location = new Point(12, 23);
			MainFunctionPanel.Name = "MainFunctionPanel";
			MainFunctionPanel.Size = new Size(122, 359);
			MainFunctionPanel.TabIndex = 10;
			// 
			// SelectedSpecialWaveform
			// 
			SelectedSpecialWaveform.AutoSize = true;
			SelectedSpecialWaveform.Location = new Point(3, 299);
			SelectedSpecialWaveform.Name = "SelectedSpecialWaveform";
			SelectedSpecialWaveform.Size = new Size(84, 14);
			SelectedSpecialWaveform.TabIndex = 9;
			SelectedSpecialWaveform.Text = "(None selected)";
			// 
			// OpenSpecialWaveforms
			// 
			OpenSpecialWaveforms.Location = new Point(2, 315);
			OpenSpecialWaveforms.Name = "OpenSpecialWaveforms";
			OpenSpecialWaveforms.Size = new Size(112, 37);
			OpenSpecialWaveforms.TabIndex = 8;
			OpenSpecialWaveforms.Text = "Select Special \r\nWaveform";
			OpenSpecialWaveforms.UseVisualStyleBackColor = true;
			OpenSpecialWaveforms.Click += new EventHandler(OpenSpecialWaveforms_Click);
			// 
			// label29
			// 
			label29.AutoSize = true;
			label29.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
			label29.Location = new Point(0, 133);
			label29.Name = "label29";
			label29.Size = new Size(114, 16);
			label29.TabIndex = 1;
			label29.Text = "Pulse Waveforms";
			// 
			// label16
			// 
			label16.AutoSize = true;
			label16.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label16.Location = new Point(12, 4);
			label16.Name = "label16";
			label16.Size = new Size(90, 16);
			label16.TabIndex = 1;
			label16.Text = "Main Function";
			// 
			// label17
			// 
			label17.AutoSize = true;
			label17.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label17.Location = new Point(160, 4);
			label17.Name = "label17";
			label17.Size = new Size(78, 16);
			label17.TabIndex = 1;
			label17.Text = "Parameters";
			// 
			// LeadOutput
			// 
			LeadOutput.BorderStyle = BorderStyle.Fixed3D;
			LeadOutput.Location = new Point(410, 23);
			LeadOutput.Name = "LeadOutput";
			LeadOutput.Size = new Size(126, 219);
			LeadOutput.TabIndex = 11;
			// 
			// LeadImpedance
			// 
			LeadImpedance.BorderStyle = BorderStyle.Fixed3D;
			LeadImpedance.Controls.Add(label48);
			LeadImpedance.Controls.Add(ElectrodeImpedanceStoreDefaultButton);
			LeadImpedance.Controls.Add(label36);
			LeadImpedance.Location = new Point(549, 23);
			LeadImpedance.Name = "LeadImpedance";
			LeadImpedance.Size = new Size(132, 219);
			LeadImpedance.TabIndex = 11;
			// 
			// label48
			// 
			label48.AutoSize = true;
			label48.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label48.Location = new Point(11, 88);
			label48.Name = "label48";
			label48.Size = new Size(106, 39);
			label48.TabIndex = 3;
			label48.Text = "Per latest standards, \r\n51k/47nF in RL/N\r\n(P6) terminal only";
			label48.Visible = false;
			// 
			// ElectrodeImpedanceStoreDefaultButton
			// 
			ElectrodeImpedanceStoreDefaultButton.Location = new Point(7, 147);
			ElectrodeImpedanceStoreDefaultButton.Name = "ElectrodeImpedanceStoreDefaultButton";
			ElectrodeImpedanceStoreDefaultButton.Size = new Size(98, 23);
			ElectrodeImpedanceStoreDefaultButton.TabIndex = 2;
			ElectrodeImpedanceStoreDefaultButton.Text = "Store as default";
			ElectrodeImpedanceStoreDefaultButton.UseVisualStyleBackColor = true;
			ElectrodeImpedanceStoreDefaultButton.Click += new EventHandler(ElectrodeImpedanceStoreDefaultButton_Click);
			// 
			// label36
			// 
			label36.AutoSize = true;
			label36.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label36.Location = new Point(4, 173);
			label36.Name = "label36";
			label36.Size = new Size(107, 39);
			label36.TabIndex = 1;
			label36.Text = "When checked, \r\n51k/47nF output \r\nimpedance is shorted";
			// 
			// label18
			// 
			label18.AutoSize = true;
			label18.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label18.Location = new Point(414, 6);
			label18.Name = "label18";
			label18.Size = new Size(114, 13);
			label18.TabIndex = 1;
			label18.Text = "Output Lead Electrode";
			// 
			// label19
			// 
			label19.AutoSize = true;
			label19.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label19.Location = new Point(549, 6);
			label19.Name = "label19";
			label19.Size = new Size(135, 13);
			label19.TabIndex = 1;
			label19.Text = "Lead Electrode Impedance";
			// 
			// panel4
			// 
			panel4.Controls.Add(Range5);
			panel4.Controls.Add(Range2);
			panel4.Controls.Add(Range1);
			panel4.Location = new Point(590, 402);
			panel4.Name = "panel4";
			panel4.Size = new Size(93, 68);
			panel4.TabIndex = 12;
			// 
			// Range5
			// 
			Range5.AutoSize = true;
			Range5.Enabled = false;
			Range5.Location = new Point(5, 45);
			Range5.Name = "Range5";
			Range5.Size = new Size(53, 18);
			Range5.TabIndex = 0;
			Range5.Text = "±5mV";
			Range5.UseVisualStyleBackColor = true;
			// 
			// Range2
			// 
			Range2.AutoSize = true;
			Range2.Enabled = false;
			Range2.Location = new Point(5, 23);
			Range2.Name = "Range2";
			Range2.Size = new Size(62, 18);
			Range2.TabIndex = 0;
			Range2.Text = "±2.5mV";
			Range2.UseVisualStyleBackColor = true;
			// 
			// Range1
			// 
			Range1.AutoSize = true;
			Range1.Checked = true;
			Range1.Enabled = false;
			Range1.Location = new Point(5, 3);
			Range1.Name = "Range1";
			Range1.Size = new Size(68, 18);
			Range1.TabIndex = 0;
			Range1.TabStop = true;
			Range1.Text = "±1.25mV";
			Range1.UseVisualStyleBackColor = true;
			// 
			// label20
			// 
			label20.AutoSize = true;
			label20.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label20.Location = new Point(595, 385);
			label20.Name = "label20";
			label20.Size = new Size(74, 13);
			label20.TabIndex = 1;
			label20.Text = "Output Range";
			// 
			// panel5
			// 
			panel5.Controls.Add(Graph4);
			panel5.Controls.Add(Graph10);
			panel5.Controls.Add(Graph20);
			panel5.Location = new Point(590, 490);
			panel5.Name = "panel5";
			panel5.Size = new Size(93, 68);
			panel5.TabIndex = 12;
			// 
			// Graph4
			// 
			Graph4.AutoSize = true;
			Graph4.Location = new Point(5, 45);
			Graph4.Name = "Graph4";
			Graph4.Size = new Size(66, 18);
			Graph4.TabIndex = 0;
			Graph4.Text = "4mm/mV";
			Graph4.UseVisualStyleBackColor = true;
			Graph4.Click += new EventHandler(UpdateGraphScale);
			// 
			// Graph10
			// 
			Graph10.AutoSize = true;
			Graph10.Checked = true;
			Graph10.Location = new Point(5, 23);
			Graph10.Name = "Graph10";
			Graph10.Size = new Size(72, 18);
			Graph10.TabIndex = 0;
			Graph10.TabStop = true;
			Graph10.Text = "10mm/mV";
			Graph10.UseVisualStyleBackColor = true;
			Graph10.Click += new EventHandler(UpdateGraphScale);
			// 
			// Graph20
			// 
			Graph20.AutoSize = true;
			Graph20.Location = new Point(5, 3);
			Graph20.Name = "Graph20";
			Graph20.Size = new Size(72, 18);
			Graph20.TabIndex = 0;
			Graph20.Text = "20mm/mV";
			Graph20.UseVisualStyleBackColor = true;
			Graph20.Click += new EventHandler(UpdateGraphScale);
			// 
			// label21
			// 
			label21.AutoSize = true;
			label21.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label21.Location = new Point(606, 473);
			label21.Name = "label21";
			label21.Size = new Size(41, 13);
			label21.TabIndex = 1;
			label21.Text = "Display";
			// 
			// WDT
			// 
			WDT.Interval = 300;
			// 
			// panel6
			// 
			panel6.BorderStyle = BorderStyle.Fixed3D;
			panel6.Controls.Add(DCCommon);
			panel6.Controls.Add(DCVariable);
			panel6.Controls.Add(label27);
			panel6.Controls.Add(DCSetting);
			panel6.Controls.Add(label26);
			panel6.Location = new Point(288, 24);
			panel6.Name = "panel6";
			panel6.Size = new Size(116, 127);
			panel6.TabIndex = 11;
			// 
			// DCCommon
			// 
			DCCommon.AutoSize = true;
			DCCommon.Location = new Point(6, 72);
			DCCommon.Name = "DCCommon";
			DCCommon.Size = new Size(96, 32);
			DCCommon.TabIndex = 5;
			DCCommon.Text = "Common mode\r\nto RL / N\r\n";
			DCCommon.UseVisualStyleBackColor = true;
			// 
			// DCVariable
			// 
			DCVariable.AutoSize = true;
			DCVariable.Location = new Point(6, 53);
			DCVariable.Name = "DCVariable";
			DCVariable.Size = new Size(65, 18);
			DCVariable.TabIndex = 4;
			DCVariable.Text = "Variable";
			DCVariable.UseVisualStyleBackColor = true;
			DCVariable.CheckedChanged += new EventHandler(DCVariable_CheckedChanged);
			// 
			// label27
			// 
			label27.AutoSize = true;
			label27.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label27.Location = new Point(3, 5);
			label27.Name = "label27";
			label27.Size = new Size(49, 16);
			label27.TabIndex = 1;
			label27.Text = "Setting";
			// 
			// DCSetting
			// 
			DCSetting.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DCSetting.Increment = new decimal(new int[] {300, 0, 0, 0});
			DCSetting.Location = new Point(3, 24);
			DCSetting.Maximum = new decimal(new int[] {300, 0, 0, 0});
			DCSetting.Minimum = new decimal(new int[] {300, 0, 0, -2147483648});
			DCSetting.Name = "DCSetting";
			DCSetting.Size = new Size(73, 26);
			DCSetting.TabIndex = 3;
			DCSetting.TextAlign = HorizontalAlignment.Right;
			DCSetting.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label26
			// 
			label26.AutoSize = true;
			label26.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label26.Location = new Point(78, 29);
			label26.Name = "label26";
			label26.Size = new Size(28, 16);
			label26.TabIndex = 1;
			label26.Text = "mV";
			// 
			// label25
			// 
			label25.AutoSize = true;
			label25.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label25.Location = new Point(290, 4);
			label25.Name = "label25";
			label25.Size = new Size(64, 16);
			label25.TabIndex = 1;
			label25.Text = "DC Offset";
			// 
			// label28
			// 
			label28.AutoSize = true;
			label28.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label28.Location = new Point(290, 154);
			label28.Name = "label28";
			label28.Size = new Size(111, 13);
			label28.TabIndex = 1;
			label28.Text = "Input Impedance Test";
			// 
			// panel7
			// 
			panel7.BorderStyle = BorderStyle.Fixed3D;
			panel7.Controls.Add(InputImpedance);
			panel7.Location = new Point(288, 173);
			panel7.Name = "panel7";
			panel7.Size = new Size(116, 69);
			panel7.TabIndex = 11;
			// 
			// InputImpedance
			// 
			InputImpedance.AutoSize = true;
			InputImpedance.Checked = true;
			InputImpedance.CheckState = CheckState.Checked;
			InputImpedance.Location = new Point(6, 11);
			InputImpedance.Name = "InputImpedance";
			InputImpedance.Size = new Size(95, 46);
			InputImpedance.TabIndex = 0;
			InputImpedance.Text = "S2 position:\r\n620kΩ/4.7nF \r\n(on = shorted)";
			InputImpedance.UseVisualStyleBackColor = true;
			// 
			// panel8
			// 
			panel8.BorderStyle = BorderStyle.Fixed3D;
			panel8.Controls.Add(AAMIDriftTest);
			panel8.Controls.Add(panel10);
			panel8.Controls.Add(MainsNoiseAmp);
			panel8.Controls.Add(panel9);
			panel8.Controls.Add(N80Hz);
			panel8.Controls.Add(N100Hz);
			panel8.Controls.Add(N60Hz);
			panel8.Controls.Add(N50Hz);
			panel8.Controls.Add(Noise100uV);
			panel8.Controls.Add(Baseline1V);
			panel8.Controls.Add(label35);
			panel8.Controls.Add(label47);
			panel8.Location = new Point(689, 24);
			panel8.Name = "panel8";
			panel8.Size = new Size(164, 448);
			panel8.TabIndex = 11;
			// 
			// AAMIDriftTest
			// 
			AAMIDriftTest.AutoSize = true;
			AAMIDriftTest.Location = new Point(2, 127);
			AAMIDriftTest.Name = "AAMIDriftTest";
			AAMIDriftTest.Size = new Size(156, 32);
			AAMIDriftTest.TabIndex = 23;
			AAMIDriftTest.Text = "AAMI EC 13 Drift test \r\n(0.1Hz 4mV triangle wave)";
			AAMIDriftTest.UseVisualStyleBackColor = true;
			AAMIDriftTest.CheckedChanged += new EventHandler(ChangeRequested);
			// 
			// panel10
			// 
			panel10.BorderStyle = BorderStyle.Fixed3D;
			panel10.Controls.Add(DynamicRAmp);
			panel10.Controls.Add(label49);
			panel10.Controls.Add(DynamicRangeTest);
			panel10.Controls.Add(DynamicRFreq);
			panel10.Controls.Add(label38);
			panel10.Controls.Add(label46);
			panel10.Controls.Add(label50);
			panel10.Controls.Add(label37);
			panel10.Location = new Point(1, 165);
			panel10.Name = "panel10";
			panel10.Size = new Size(156, 81);
			panel10.TabIndex = 22;
			// 
			// DynamicRAmp
			// 
			DynamicRAmp.DecimalPlaces = 1;
			DynamicRAmp.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DynamicRAmp.Increment = new decimal(new int[] {1, 0, 0, 65536});
			DynamicRAmp.Location = new Point(8, 50);
			DynamicRAmp.Maximum = new decimal(new int[] {5, 0, 0, 0});
			DynamicRAmp.Name = "DynamicRAmp";
			DynamicRAmp.Size = new Size(45, 24);
			DynamicRAmp.TabIndex = 15;
			DynamicRAmp.TextAlign = HorizontalAlignment.Right;
			DynamicRAmp.Value = new decimal(new int[] {1, 0, 0, 0});
			DynamicRAmp.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label49
			// 
			label49.AutoSize = true;
			label49.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label49.Location = new Point(5, 33);
			label49.Name = "label49";
			label49.Size = new Size(53, 13);
			label49.TabIndex = 14;
			label49.Text = "Amplitude";
			// 
			// DynamicRangeTest
			// 
			DynamicRangeTest.AutoSize = true;
			DynamicRangeTest.Location = new Point(3, 3);
			DynamicRangeTest.Name = "DynamicRangeTest";
			DynamicRangeTest.Size = new Size(124, 18);
			DynamicRangeTest.TabIndex = 7;
			DynamicRangeTest.Text = "Dynamic Range Test";
			DynamicRangeTest.UseVisualStyleBackColor = true;
			DynamicRangeTest.CheckedChanged += new EventHandler(DynamicRangeTest_CheckedChanged);
			// 
			// DynamicRFreq
			// 
			DynamicRFreq.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DynamicRFreq.Increment = new decimal(new int[] {10, 0, 0, 0});
			DynamicRFreq.Location = new Point(88, 50);
			DynamicRFreq.Maximum = new decimal(new int[] {50, 0, 0, 0});
			DynamicRFreq.Minimum = new decimal(new int[] {10, 0, 0, 0});
			DynamicRFreq.Name = "DynamicRFreq";
			DynamicRFreq.Size = new Size(39, 24);
			DynamicRFreq.TabIndex = 13;
			DynamicRFreq.TextAlign = HorizontalAlignment.Right;
			DynamicRFreq.Value = new decimal(new int[] {40, 0, 0, 0});
			DynamicRFreq.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// label38
			// 
			label38.AutoSize = true;
			label38.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label38.Location = new Point(21, 18);
			label38.Name = "label38";
			label38.Size = new Size(112, 12);
			label38.TabIndex = 1;
			label38.Text = "(IEC60601-2-51/51.107.2)";
			// 
			// label46
			// 
			label46.AutoSize = true;
			label46.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label46.Location = new Point(74, 33);
			label46.Name = "label46";
			label46.Size = new Size(57, 13);
			label46.TabIndex = 1;
			label46.Text = "Frequency";
			// 
			// label50
			// 
			label50.AutoSize = true;
			label50.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label50.Location = new Point(57, 55);
			label50.Name = "label50";
			label50.Size = new Size(22, 13);
			label50.TabIndex = 1;
			label50.Text = "mV";
			// 
			// label37
			// 
			label37.AutoSize = true;
			label37.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label37.Location = new Point(130, 55);
			label37.Name = "label37";
			label37.Size = new Size(20, 13);
			label37.TabIndex = 1;
			label37.Text = "Hz";
			// 
			// MainsNoiseAmp
			// 
			MainsNoiseAmp.DecimalPlaces = 2;
			MainsNoiseAmp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			MainsNoiseAmp.Increment = new decimal(new int[] {1, 0, 0, 131072});
			MainsNoiseAmp.Location = new Point(85, 41);
			MainsNoiseAmp.Maximum = new decimal(new int[] {2, 0, 0, 65536});
			MainsNoiseAmp.Minimum = new decimal(new int[] {1, 0, 0, 131072});
			MainsNoiseAmp.Name = "MainsNoiseAmp";
			MainsNoiseAmp.Size = new Size(48, 20);
			MainsNoiseAmp.TabIndex = 11;
			MainsNoiseAmp.TextAlign = HorizontalAlignment.Right;
			MainsNoiseAmp.Value = new decimal(new int[] {1, 0, 0, 65536});
			MainsNoiseAmp.ValueChanged += new EventHandler(ChangeRequested);
			// 
			// panel9
			// 
			panel9.Controls.Add(ScanDuration);
			panel9.Controls.Add(FreqScan3);
			panel9.Controls.Add(ScanStopFreq);
			panel9.Controls.Add(Label200);
			panel9.Controls.Add(ScanStartFreq);
			panel9.Controls.Add(label33);
			panel9.Controls.Add(label34);
			panel9.Controls.Add(ScanFreqHz);
			panel9.Controls.Add(ScanFreqBPM);
			panel9.Controls.Add(FreqScan1);
			panel9.Controls.Add(label40);
			panel9.Controls.Add(label39);
			panel9.Controls.Add(label41);
			panel9.Controls.Add(label43);
			panel9.Controls.Add(label44);
			panel9.Controls.Add(label42);
			panel9.Controls.Add(label45);
			panel9.Location = new Point(1, 247);
			panel9.Name = "panel9";
			panel9.Size = new Size(156, 204);
			panel9.TabIndex = 22;
			// 
			// ScanDuration
			// 
			ScanDuration.Increment = new decimal(new int[] {10, 0, 0, 0});
			ScanDuration.Location = new Point(76, 85);
			ScanDuration.Maximum = new decimal(new int[] {180, 0, 0, 0});
			ScanDuration.Minimum = new decimal(new int[] {10, 0, 0, 0});
			ScanDuration.Name = "ScanDuration";
			ScanDuration.Size = new Size(57, 20);
			ScanDuration.TabIndex = 16;
			ScanDuration.TextAlign = HorizontalAlignment.Right;
			ScanDuration.Value = new decimal(new int[] {30, 0, 0, 0});
			// 
			// FreqScan3
			// 
			FreqScan3.AutoSize = true;
			FreqScan3.Location = new Point(7, 115);
			FreqScan3.Name = "FreqScan3";
			FreqScan3.Size = new Size(135, 18);
			FreqScan3.TabIndex = 3;
			FreqScan3.Text = "ECG (3 ~ 30bpm / 30s)";
			FreqScan3.UseVisualStyleBackColor = true;
			FreqScan3.CheckedChanged += new EventHandler(FreqScan3_CheckedChanged);
			// 
			// ScanStopFreq
			// 
			ScanStopFreq.DecimalPlaces = 2;
			ScanStopFreq.Increment = new decimal(new int[] {1, 0, 0, 65536});
			ScanStopFreq.Location = new Point(76, 62);
			ScanStopFreq.Maximum = new decimal(new int[] {500, 0, 0, 0});
			ScanStopFreq.Minimum = new decimal(new int[] {5, 0, 0, 131072});
			ScanStopFreq.Name = "ScanStopFreq";
			ScanStopFreq.Size = new Size(57, 20);
			ScanStopFreq.TabIndex = 15;
			ScanStopFreq.TextAlign = HorizontalAlignment.Right;
			ScanStopFreq.Value = new decimal(new int[] {150, 0, 0, 0});
			// 
			// Label200
			// 
			Label200.AutoSize = true;
			Label200.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label200.Location = new Point(24, 139);
			Label200.Name = "Label200";
			Label200.Size = new Size(85, 13);
			Label200.TabIndex = 1;
			Label200.Text = "Scan Frequency";
			// 
			// ScanStartFreq
			// 
			ScanStartFreq.DecimalPlaces = 2;
			ScanStartFreq.Increment = new decimal(new int[] {1, 0, 0, 65536});
			ScanStartFreq.Location = new Point(76, 40);
			ScanStartFreq.Maximum = new decimal(new int[] {500, 0, 0, 0});
			ScanStartFreq.Minimum = new decimal(new int[] {67, 0, 0, 131072});
			ScanStartFreq.Name = "ScanStartFreq";
			ScanStartFreq.Size = new Size(57, 20);
			ScanStartFreq.TabIndex = 14;
			ScanStartFreq.TextAlign = HorizontalAlignment.Right;
			ScanStartFreq.Value = new decimal(new int[] {67, 0, 0, 131072});
			// 
			// label33
			// 
			label33.AutoSize = true;
			label33.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label33.Location = new Point(95, 158);
			label33.Name = "label33";
			label33.Size = new Size(20, 13);
			label33.TabIndex = 1;
			label33.Text = "Hz";
			// 
			// label34
			// 
			label34.AutoSize = true;
			label34.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label34.Location = new Point(95, 178);
			label34.Name = "label34";
			label34.Size = new Size(30, 13);
			label34.TabIndex = 1;
			label34.Text = "BPM";
			// 
			// ScanFreqHz
			// 
			ScanFreqHz.Enabled = false;
			ScanFreqHz.Location = new Point(38, 155);
			ScanFreqHz.Name = "ScanFreqHz";
			ScanFreqHz.Size = new Size(51, 20);
			ScanFreqHz.TabIndex = 4;
			ScanFreqHz.TextAlign = HorizontalAlignment.Right;
			// 
			// ScanFreqBPM
			// 
			ScanFreqBPM.Enabled = false;
			ScanFreqBPM.Location = new Point(38, 175);
			ScanFreqBPM.Name = "ScanFreqBPM";
			ScanFreqBPM.Size = new Size(51, 20);
			ScanFreqBPM.TabIndex = 4;
			ScanFreqBPM.TextAlign = HorizontalAlignment.Right;
			// 
			// FreqScan1
			// 
			FreqScan1.AutoSize = true;
			FreqScan1.Location = new Point(7, 26);
			FreqScan1.Name = "FreqScan1";
			FreqScan1.Size = new Size(47, 18);
			FreqScan1.TabIndex = 1;
			FreqScan1.Text = "Sine";
			FreqScan1.UseVisualStyleBackColor = true;
			FreqScan1.CheckedChanged += new EventHandler(FreqScan1_CheckedChanged);
			// 
			// label40
			// 
			label40.AutoSize = true;
			label40.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label40.Location = new Point(35, 43);
			label40.Name = "label40";
			label40.Size = new Size(29, 13);
			label40.TabIndex = 1;
			label40.Text = "Start";
			// 
			// label39
			// 
			label39.AutoSize = true;
			label39.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label39.Location = new Point(133, 43);
			label39.Name = "label39";
			label39.Size = new Size(19, 13);
			label39.TabIndex = 1;
			label39.Text = "Hz";
			// 
			// label41
			// 
			label41.AutoSize = true;
			label41.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label41.Location = new Point(35, 65);
			label41.Name = "label41";
			label41.Size = new Size(29, 13);
			label41.TabIndex = 1;
			label41.Text = "Stop";
			// 
			// label43
			// 
			label43.AutoSize = true;
			label43.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label43.Location = new Point(28, 88);
			label43.Name = "label43";
			label43.Size = new Size(47, 13);
			label43.TabIndex = 1;
			label43.Text = "Duration";
			// 
			// label44
			// 
			label44.AutoSize = true;
			label44.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label44.Location = new Point(133, 88);
			label44.Name = "label44";
			label44.Size = new Size(12, 13);
			label44.TabIndex = 1;
			label44.Text = "s";
			// 
			// label42
			// 
			label42.AutoSize = true;
			label42.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label42.Location = new Point(133, 65);
			label42.Name = "label42";
			label42.Size = new Size(19, 13);
			label42.TabIndex = 1;
			label42.Text = "Hz";
			// 
			// label45
			// 
			label45.AutoSize = true;
			label45.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label45.Location = new Point(3, 6);
			label45.Name = "label45";
			label45.Size = new Size(99, 15);
			label45.TabIndex = 1;
			label45.Text = "Frequency scans";
			// 
			// N80Hz
			// 
			N80Hz.AutoSize = true;
			N80Hz.Location = new Point(10, 99);
			N80Hz.Name = "N80Hz";
			N80Hz.Size = new Size(50, 18);
			N80Hz.TabIndex = 6;
			N80Hz.Text = "80Hz";
			N80Hz.UseVisualStyleBackColor = true;
			N80Hz.CheckedChanged += new EventHandler(Baseline1V_CheckedChanged);
			// 
			// N100Hz
			// 
			N100Hz.AutoSize = true;
			N100Hz.Location = new Point(75, 99);
			N100Hz.Name = "N100Hz";
			N100Hz.Size = new Size(56, 18);
			N100Hz.TabIndex = 6;
			N100Hz.Text = "100Hz";
			N100Hz.UseVisualStyleBackColor = true;
			N100Hz.CheckedChanged += new EventHandler(Baseline1V_CheckedChanged);
			// 
			// N60Hz
			// 
			N60Hz.AutoSize = true;
			N60Hz.Location = new Point(75, 80);
			N60Hz.Name = "N60Hz";
			N60Hz.Size = new Size(50, 18);
			N60Hz.TabIndex = 6;
			N60Hz.Text = "60Hz";
			N60Hz.UseVisualStyleBackColor = true;
			N60Hz.CheckedChanged += new EventHandler(Baseline1V_CheckedChanged);
			// 
			// N50Hz
			// 
			N50Hz.AutoSize = true;
			N50Hz.Checked = true;
			N50Hz.Location = new Point(10, 80);
			N50Hz.Name = "N50Hz";
			N50Hz.Size = new Size(50, 18);
			N50Hz.TabIndex = 6;
			N50Hz.TabStop = true;
			N50Hz.Text = "50Hz";
			N50Hz.UseVisualStyleBackColor = true;
			N50Hz.CheckedChanged += new EventHandler(Baseline1V_CheckedChanged);
			// 
			// Noise100uV
			// 
			Noise100uV.AutoSize = true;
			Noise100uV.Location = new Point(4, 35);
			Noise100uV.Name = "Noise100uV";
			Noise100uV.Size = new Size(83, 32);
			Noise100uV.TabIndex = 5;
			Noise100uV.Text = "Mains noise\r\n(50/60Hz)";
			Noise100uV.UseVisualStyleBackColor = true;
			// 
			// Baseline1V
			// 
			Baseline1V.AutoSize = true;
			Baseline1V.Location = new Point(3, 3);
			Baseline1V.Name = "Baseline1V";
			Baseline1V.Size = new Size(119, 32);
			Baseline1V.TabIndex = 0;
			Baseline1V.Text = "Baseline reset test \r\n(1Vpp 50Hz/60Hz)";
			Baseline1V.UseVisualStyleBackColor = true;
			Baseline1V.CheckedChanged += new EventHandler(Baseline1V_CheckedChanged);
			// 
			// label35
			// 
			label35.AutoSize = true;
			label35.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label35.Location = new Point(2, 67);
			label35.Name = "label35";
			label35.Size = new Size(136, 13);
			label35.TabIndex = 1;
			label35.Text = "Mains Frequency for above";
			// 
			// label47
			// 
			label47.AutoSize = true;
			label47.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label47.Location = new Point(131, 45);
			label47.Name = "label47";
			label47.Size = new Size(34, 13);
			label47.TabIndex = 1;
			label47.Text = "mVpp";
			// 
			// DebugButton
			// 
			DebugButton.Location = new Point(474, 441);
			DebugButton.Name = "DebugButton";
			DebugButton.Size = new Size(75, 23);
			DebugButton.TabIndex = 8;
			DebugButton.Text = "Debug";
			DebugButton.UseVisualStyleBackColor = true;
			DebugButton.Visible = false;
			DebugButton.Click += new EventHandler(DebugButton_Click);
			// 
			// label32
			// 
			label32.AutoSize = true;
			label32.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label32.Location = new Point(690, 4);
			label32.Name = "label32";
			label32.Size = new Size(109, 16);
			label32.TabIndex = 1;
			label32.Text = "Special functions";
			// 
			// PacAuto
			// 
			PacAuto.Location = new Point(712, 478);
			PacAuto.Name = "PacAuto";
			PacAuto.Size = new Size(113, 23);
			PacAuto.TabIndex = 16;
			PacAuto.Text = "Auto Pacing";
			PacAuto.UseVisualStyleBackColor = true;
			PacAuto.Click += new EventHandler(PacAuto_Click);
			// 
			// AutoHeartRate
			// 
			AutoHeartRate.Location = new Point(712, 507);
			AutoHeartRate.Name = "AutoHeartRate";
			AutoHeartRate.Size = new Size(113, 23);
			AutoHeartRate.TabIndex = 17;
			AutoHeartRate.Text = "Auto Heart Rate";
			AutoHeartRate.UseVisualStyleBackColor = true;
			AutoHeartRate.Click += new EventHandler(AutoHeartRate_Click);
			// 
			// GraphUpdateTimer
			// 
			GraphUpdateTimer.Enabled = true;
			GraphUpdateTimer.Tick += new EventHandler(GraphUpdateTimer_Tick);
			// 
			// InitializeTimer
			// 
			InitializeTimer.Enabled = true;
			InitializeTimer.Interval = 600;
			InitializeTimer.Tick += new EventHandler(InitializeTimer_Tick);
			// 
			// DebugBox
			// 
			DebugBox.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DebugBox.Location = new Point(12, 388);
			DebugBox.Multiline = true;
			DebugBox.Name = "DebugBox";
			DebugBox.Size = new Size(572, 23);
			DebugBox.TabIndex = 21;
			DebugBox.Visible = false;
			// 
			// USBPollTimer
			// 
			USBPollTimer.Interval = 10;
			// 
			// DACCompRead
			// 
			DACCompRead.Location = new Point(371, 441);
			DACCompRead.Name = "DACCompRead";
			DACCompRead.Size = new Size(75, 23);
			DACCompRead.TabIndex = 22;
			DACCompRead.Text = "MemoryRead";
			DACCompRead.UseVisualStyleBackColor = true;
			DACCompRead.Visible = false;
			// 
			// DACCompA
			// 
			DACCompA.Location = new Point(242, 441);
			DACCompA.Name = "DACCompA";
			DACCompA.Size = new Size(95, 23);
			DACCompA.TabIndex = 23;
			DACCompA.Text = "ChACompStart";
			DACCompA.UseVisualStyleBackColor = true;
			DACCompA.Visible = false;
			// 
			// UseDACComp
			// 
			UseDACComp.AutoSize = true;
			UseDACComp.Location = new Point(337, 493);
			UseDACComp.Name = "UseDACComp";
			UseDACComp.Size = new Size(116, 18);
			UseDACComp.TabIndex = 24;
			UseDACComp.Text = "Use Compensation";
			UseDACComp.UseVisualStyleBackColor = true;
			UseDACComp.Visible = false;
			// 
			// ChBCompStart
			// 
			ChBCompStart.Location = new Point(240, 468);
			ChBCompStart.Name = "ChBCompStart";
			ChBCompStart.Size = new Size(97, 23);
			ChBCompStart.TabIndex = 25;
			ChBCompStart.Text = "ChBCompStart";
			ChBCompStart.UseVisualStyleBackColor = true;
			ChBCompStart.Visible = false;
			// 
			// CalibrateButton
			// 
			CalibrateButton.Location = new Point(712, 536);
			CalibrateButton.Name = "CalibrateButton";
			CalibrateButton.Size = new Size(113, 23);
			CalibrateButton.TabIndex = 26;
			CalibrateButton.Text = "Calibration Mode";
			CalibrateButton.UseVisualStyleBackColor = true;
			CalibrateButton.Click += new EventHandler(CalibrateButton_Click);
			// 
			// SingleChannelECG
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(860, 580);
			this.Controls.Add(CalibrateButton);
			this.Controls.Add(ChBCompStart);
			this.Controls.Add(UseDACComp);
			this.Controls.Add(DACCompA);
			this.Controls.Add(DACCompRead);
			this.Controls.Add(DebugBox);
			this.Controls.Add(DebugButton);
			this.Controls.Add(AutoHeartRate);
			this.Controls.Add(PacAuto);
			this.Controls.Add(panel5);
			this.Controls.Add(panel4);
			this.Controls.Add(panel8);
			this.Controls.Add(LeadImpedance);
			this.Controls.Add(panel6);
			this.Controls.Add(panel7);
			this.Controls.Add(LeadOutput);
			this.Controls.Add(MainFunctionPanel);
			this.Controls.Add(panel3);
			this.Controls.Add(panel2);
			this.Controls.Add(panel1);
			this.Controls.Add(label6);
			this.Controls.Add(label32);
			this.Controls.Add(label19);
			this.Controls.Add(label21);
			this.Controls.Add(label20);
			this.Controls.Add(label18);
			this.Controls.Add(label28);
			this.Controls.Add(label25);
			this.Controls.Add(label17);
			this.Controls.Add(label16);
			this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SingleChannelECG";
			this.Text = "DORVORIX Single Channel ECG System 4.0              SW Rev ";
			((System.ComponentModel.ISupportInitialize)(PulseWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(FreqBPM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(FreqHz)).EndInit();
			((System.ComponentModel.ISupportInitialize)(Amplitude)).EndInit();
			((System.ComponentModel.ISupportInitialize)(QRSDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(TWaveAmp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PacingAmp)).EndInit();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(PacingDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PacingRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(PacingOvershootTC)).EndInit();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			MainFunctionPanel.ResumeLayout(false);
			MainFunctionPanel.PerformLayout();
			LeadImpedance.ResumeLayout(false);
			LeadImpedance.PerformLayout();
			panel4.ResumeLayout(false);
			panel4.PerformLayout();
			panel5.ResumeLayout(false);
			panel5.PerformLayout();
			panel6.ResumeLayout(false);
			panel6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(DCSetting)).EndInit();
			panel7.ResumeLayout(false);
			panel7.PerformLayout();
			panel8.ResumeLayout(false);
			panel8.PerformLayout();
			panel10.ResumeLayout(false);
			panel10.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(DynamicRAmp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(DynamicRFreq)).EndInit();
			((System.ComponentModel.ISupportInitialize)(MainsNoiseAmp)).EndInit();
			panel9.ResumeLayout(false);
			panel9.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(ScanDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(ScanStopFreq)).EndInit();
			((System.ComponentModel.ISupportInitialize)(ScanStartFreq)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
