/*
 * Reads button codes from a remote, either from a USB HID device or a serial port, and raises
 * RemoteButtonPressed with each code string. The parameterless constructor connects to the HID
 * device, and HID_DataReceived turns each buffered report into a hex-based code. InitPort instead
 * runs Listen on a background thread that reads newline-terminated lines from the serial port.
 * DetectRemote scans every serial port on another thread and posts progress to a WinForms label
 * through Invoke.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;

namespace RemoteHID
{
	public class RemoteHID
	{
		private SerialPort inPort;
		private USBHIDDRIVER.USBInterface HID;
		public delegate void RemoteButtonPressedDelegate(string ButtonCode);
		public event RemoteButtonPressedDelegate RemoteButtonPressed;
		private bool ShowErrs = true;
		private bool Debug = false;
		private Label StatusLabel = null;
		public bool Detecting = false;
		public string RemoteCOMPort = "";
		private bool NewReciever = false;
		
		private bool CaptureInput = true;
		private string LastRemoteInput = "";
		
		public bool RunThreads = false;
		private bool ListenActive = false;
		private bool AbortListen = false;
		private string LastInput = "";
		
		public RemoteHID()
		{
			HID = new USBHIDDRIVER.USBInterface("vid_0755", "pid_2626");

			if (HID.Connect())
			{
				this.NewReciever = true;
				HID.enableUsbBufferEvent(new EventHandler(HID_DataReceived));
				HID.startRead();
			}
			else
			{
				this.NewReciever = false;
			}
		}
		
		
		public RemoteHID(string PortName)
		{
			try
			{
				if(!NewReciever)
					InitPort(PortName);
			}
			catch(System.Exception e)
			{
				if(ShowErrs) MessageBox.Show("Contructor Err:\n" + e.ToString());
			}
		}
	
		public void InitPort(string PortName)
		{
			// When an HID receiver is connected, serial setup is skipped entirely.
			if(NewReciever) return;		
			
			if(Debug) MessageBox.Show("creating remote on " + PortName);
			
			RemoteCOMPort = PortName;
			SerialPort oldPort = inPort;
			inPort = new SerialPort(PortName, 9600, Parity.None, 8, StopBits.One);

			if(Debug) MessageBox.Show("Remote created, starting listen thread");
			
			// Tells any running Listen loop to exit, then spins until that loop clears
			// ListenActive, so the old port is closed only after its reader has stopped.
			AbortListen = true;
			while(ListenActive)
			{
				Thread.Sleep(2);
			}
			
			if(oldPort != null)
				oldPort.Close();
			
			RunThreads = true;
			Thread t = new Thread(Listen);
			t.Start();

			// Every call adds another subscription, so calling InitPort twice makes this handler
			// run twice for each code.
			RemoteButtonPressed += new RemoteButtonPressedDelegate(RemoteHID_RemoteButtonPressed);
		}
		
		
		private void RemoteHID_RemoteButtonPressed(string ButtonCode)
		{
			try
			{
				if(CaptureInput)
				{
					// While CaptureInput is set, every code except "N!\r" is kept as the last
					// remote input.
					if(ButtonCode != "N!\r")
						LastRemoteInput = ButtonCode;
				}
			}
			catch(System.Exception e)
			{
				if(ShowErrs) 
						MessageBox.Show("RemoteHID_RemoteButtonPressed Err:\n" + e.ToString());
			}
		}
		
		
		private void Listen() 
		{
			AbortListen = false;
			
			try
			{
				if(Debug) MessageBox.Show("Listen Thread: Opening Port");
				
				try 
				{
					// The 1-second timeout lets the loop recheck RunThreads and AbortListen
					// regularly. An open failure is swallowed here and shows up later as a read
					// error.
					inPort.ReadTimeout = 1000;
					inPort.Open();
				} 
				catch {}

				while (RunThreads && (!AbortListen)) 
				{			
					ListenActive = true;
					try 
					{
						string message = inPort.ReadLine();
						if(RemoteButtonPressed != null)
							RemoteButtonPressed(message);
					}
					catch (System.Exception e)
					{
						// Timeouts are expected when no button is pressed. Any other error closes
						// and reopens the port, and then reading continues.
						if(e.Message != "The operation has timed out.")
						{
							try
							{
								inPort.Close();
								Thread.Sleep(50);
								inPort.Open();
							}
							catch{}
						}
					}
					Thread.Sleep(1);
				}
				ListenActive = false;
				Thread.Sleep(20);
			}
			catch(System.Exception e)
			{
				if(ShowErrs) 
						MessageBox.Show("Listen Err:\n" + e.ToString());
			}	
		}
		
		public delegate void SetLabelTextDelegate(string Text);
		private delegate void textDelegate(string Text);
		
		public void DetectRemote(ref Label lblStatusDest)
		{
			StatusLabel = lblStatusDest;
			Thread setupThread = new Thread(SetupPort);
			setupThread.Start();
		}
		
		private void SetupPort()
		{
			try
			{
				Detecting = true;
				string[] avail = SerialPort.GetPortNames();
				
				foreach(string x in avail)
				{
					InvokeStatusLabelTextChange("Scanning " + x + ": Press any button on the remote");
					
					// Each port gets 5 seconds to deliver one line. The first port that does
					// becomes inPort and RemoteCOMPort, and scanning stops. That port is left
					// closed, and no Listen thread is started here.
					SerialPort inPort = new SerialPort(x, 9600, Parity.None, 8, StopBits.One);
					inPort.ReadTimeout = 5000;
				
					try
					{
						inPort.Open();
						string message = inPort.ReadLine();
						inPort.Close();
						
						InvokeStatusLabelTextChange("Remote Detected on " + x);
						this.inPort = inPort;
						this.RemoteCOMPort = x;
						break;
					}
					catch(System.Exception e)
					{
						InvokeStatusLabelTextChange("No Input Detected: " + e.Message);
					}
					
					inPort.Close();
					Thread.Sleep(1000);
				}
			}
			catch(System.Exception e)
			{
				if(ShowErrs) 
						MessageBox.Show("SetupPort Err:\n" + e.ToString());
			}
			
			Detecting = false;
		}
		
		private void InvokeStatusLabelTextChange(string Text)
		{
			try
			{
				// Marshals the update onto the label's UI thread when called from the scan thread.
				// Any exception, such as one from a null label, is ignored.
				if(StatusLabel.InvokeRequired)
				{
					StatusLabel.Invoke(new SetLabelTextDelegate(SetStatusLabelText), new object[] {Text});
				}
				else
				{
					SetStatusLabelText(Text);
				}
			}
			catch
			{
			}
		}
		
		private void SetStatusLabelText(string Text)
		{
			StatusLabel.Text = Text;
		}
		
		
		
		
		protected void HID_DataReceived(object sender, EventArgs e)
		{
			USBHIDDRIVER.List.ListWithEvent usbBuffer = (USBHIDDRIVER.List.ListWithEvent)sender;
			if (usbBuffer.Count > 0)
			{
			   byte[] recieved = (byte[])usbBuffer[0];

				string Hex = "";

				// Zero bytes are dropped, so the report {0x12,0x80,0x40,0x00,0x05} becomes
				// "12804005".
				foreach (byte b in recieved)
				{
					if(b != 0)
						Hex += b.ToString("X2");
				}
				
				if(RemoteButtonPressed != null)
				{			   
					// A hex string of 6, 8 or 9 characters that contains "8040" yields "N" plus
					// its first six characters, for example "N128040\r". A lone "01" re-raises the
					// previous code.
					if(  ((Hex.Length >= 8 && Hex.Length < 10) || Hex.Length == 6)  &&  Hex.IndexOf("8040") != -1 )
					{
						LastInput = "N" + Hex.Substring(0, 6) + "\r";
						RemoteButtonPressed(LastInput);
					}
					else if(Hex == "01" && LastInput != "")
						RemoteButtonPressed(LastInput);
				}
			}
			// Clearing the buffer discards any other queued reports, so only the first report is
			// handled per event.
			usbBuffer.Clear();
		}
		
		
		public void StopRemote()
		{
			// Only the HID path is stopped here. A serial Listen thread keeps running until
			// RunThreads is cleared.
			if(NewReciever)
			{
				HID.stopRead();
				HID.Disconnect();
			}
		}
	}
}
