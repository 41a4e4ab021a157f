/*
 * Drives a serial bootloader on a connected device. It connects by sending a password until the
 * device answers, then reads its revision, signature, buffer size and flash size. It then programs
 * or verifies an image loaded through HexFile and finally starts the user application. Each public
 * operation resets the Busy, Success and abort flags and runs its private counterpart on a new
 * thread, so callers poll Busy and then read Success, ErrorMessage and Aborted. Every byte sent
 * through Send, and every data byte written in bulk, is folded into the shared running Crc, which
 * CheckCrc compares with the device. Program, verify and disconnect only act after a successful
 * connect.
 */
using System;
using System.IO.Ports;
using System.Threading;
using eLeReSConfigurator;

namespace BootLoader
{
    class AVRBootLoader
    {
		#region protocol
		/// <summary>
		/// Command codes, each sent as the second byte after the COMMAND prefix by SendCommand.
		/// </summary>
		private enum eBootloaderCommands : int
		{
			REVISION = 0x00, //* get bootloader revision    * 
			BUFFSIZE = 0x01, //* get flash buffer size      * 
			SIGNATURE = 0x02, //* get device ID              * 
			USERFLASH = 0x03, //* get user flash size        * 
			PROGRAM = 0x04, //* program flash              * 
			START = 0x05, //* start user appint         * 
			CHECK_CRC = 0x06, //* calculate/compare crc      * 
			VERIFY = 0x07 //* verify                     * 
			} ;

		/// <summary>
		/// COMMAND and ESCAPE share the value 0xA5, and ProcessFile escapes every data byte equal
		/// to it.
		/// </summary>
		const byte COMMAND   = 0xA5;

		const byte ESCAPE    = 0xA5;
		/// <summary>
		/// Reply bytes: ANSWER starts a value reply read by ReadVal, CONTINUE acknowledges a
		/// programmed block, SUCCESS and FAIL end an exchange, and BADCOMMAND marks an unsupported
		/// command.
		/// </summary>
		const byte CONNECT   = 0xA6;
		const byte BADCOMMAND    = 0xA7;
		const byte ANSWER    = 0xA8;
		const byte CONTINUE  = 0xA9;
		const byte SUCCESS   = 0xAA;
		const byte FAIL      = 0xAB;

		/// <summary>
		/// Added to an escaped byte with byte wrap-around, so 0xA5 becomes 0x25 and 0x13 becomes
		/// 0x93.
		/// </summary>
		const byte ESC_SHIFT = 0x80;

		/// <summary>
		/// Sent after ESCAPE to end a data stream, and as a command byte in SerialExit.
		/// </summary>
		const byte PROGEND   = 0x80;

		/// <summary>
		/// TIMEOUT bounds ordinary replies; TIMEOUTP bounds the waits for a block acknowledgment
		/// and for the final result while programming or verifying.
		/// </summary>
		const int TIMEOUT   = 300;     // in ms
		const int TIMEOUTP   = 4000;     // in ms
		const int STARTWAIT = 200;     // in ms

		/// <summary>
		/// Size of the Data image buffer; ReadInfo rejects a device that reports a larger user
		/// flash.
		/// </summary>
		const uint MAXFLASH = 256*1024;
		#endregion

		/// <summary>
		/// Handlers run on the worker thread, not on the thread that started the operation, and
		/// receive values from 0 to 100.
		/// </summary>
		public delegate void ProgressChangedEventHandler(int ProgressPercent);

		// Public Members
		public event ProgressChangedEventHandler ProgressChanged;

		public int DeviceID {
			get {
				return _DeviceID;
			}
		}

		public int BootloaderRevision {
			get {
				return _BootloaderRevision;
			}
		}

		public string Password {
			get {
				return _Password;
			}
			set {
				_Password = value;
			}
		}

		public bool OneWire {
			get {
				return _OneWire;
			}
		}

		public string ErrorMessage {
			get {
				return _ErrorMessage;
			}
			set {
				_ErrorMessage = value;
			}
		}

		public bool Busy {
			get {
				return _Busy;
			}
		}

		public bool Success {
			get {
				return _Success;
			}
		}

		public int BytesWritten {
			get {
				return _BytesWritten;
			}
		}

		public bool Aborted {
			get {
				return _Aborted;
			}
		}

		// own variables
		int Echocount;
		/// <summary>
		/// Buffersize and Flashsize come from ReadInfo. Buffersize is how many source bytes go out
		/// before a CONTINUE wait, and Flashsize bounds the record addresses in the file.
		/// </summary>
		int Buffersize;
		int Flashsize;
		/// <summary>
		/// Running CRC of the bytes sent in this session, updated by Send and ProcessFile and
		/// checked by CheckCrc.
		/// </summary>
		ushort Crc;
		int _DeviceID;
		int _BootloaderRevision;
		string _Password = "";
		string _ErrorMessage = "";
		bool _OneWire;
		bool _Busy;
		bool _Success;
		int _BytesWritten;
		bool _Aborted;
		/// <summary>
		/// Set by AVRBootloaderAbort and polled in SerialConnect, in the ProcessFile send loop and
		/// once in the connect worker.
		/// </summary>
		bool AbortThread;
		string sFilename="";
		/// <summary>
		/// Whole program image indexed by flash address, allocated once at MAXFLASH bytes.
		/// </summary>
		byte [] Data;
		/// <summary>
		/// One-byte scratch buffer reused by Send for every write.
		/// </summary>
		byte [] acBuffer = new byte [1];

		/// <summary>
		/// Both are passed unchanged to the HexFile constructor each time a file is processed.
		/// </summary>
		public byte[] firmware = null;
		public bool streamMode = false;

		// Serial Port
		SerialPort MySerialPort;

		// Connected
		bool Connected;
		/// <summary>
		/// Set when the device answers CHECK_CRC with anything but BADCOMMAND; when set, CRC checks
		/// follow reading info and programming.
		/// </summary>
		bool CrcSupported;
		bool bVerify;

		/// <summary>
		/// Throws an ArgumentException for a null port and allocates the image buffer. The port is
		/// never opened here, so it must already be open.
		/// </summary>
		public AVRBootLoader (SerialPort MySerialPort)
		{
			ProgressChanged = null;
			if (MySerialPort == null) {
				throw new ArgumentException (ResManager.getLString("BL_SERIAL_NSUP"));
			}
			this.MySerialPort = MySerialPort;
			Data = new byte [MAXFLASH];
		}

		/// <summary>
		/// Only requests an abort; the worker sees it at its next check and then sets Aborted and
		/// an error message.
		/// </summary>
		public void AVRBootloaderAbort()
		{
			AbortThread = true;
		}

		/// <summary>
		/// Returns immediately; the handshake runs on a new thread while Busy is true.
		/// </summary>
		public void AVRBootloaderConnect ()
		{
			ThreadStart ts = new ThreadStart (this._AVRBootloaderConnect);
			Thread th = new Thread (ts);
			AbortThread = false;
			_Busy=true;
			_Success = false;
			th.Start ();
		}

		void _AVRBootloaderConnect ()
		{
			// Crc starts from zero so that it covers exactly the bytes sent in this session,
			// beginning with the password.
			Crc = 0;
			_BytesWritten = 0;
			if(SerialConnect() != 0)
			{
				ErrorMessage = ResManager.getLString("BL_CON_CAN");
				_Busy=false;
				return;
			}
			// A return of 2 means the device answered BADCOMMAND, so CRC checking stays off; 0 and
			// 1 both count as support.
			int Tmp = CheckCrc();
			if (Tmp != 2) {
				CrcSupported = true;
			}
			// Runs the exchange once more without using its result; CrcSupported is decided by the
			// first call alone.
			CheckCrc();
			if(ReadInfo() != 0)
			{
				_Busy = false;
				return;
			}
			// With CRC support, all bytes sent since connecting, including the info requests, must
			// be confirmed by a SUCCESS reply before the session counts as connected.
			if (CrcSupported && CheckCrc () != 0) {
				ErrorMessage = ResManager.getLString ("BL_CRC_ERR");
				_Busy = false;
				return;
			}
			if(AbortThread)
			{
				_Aborted = true;
				_ErrorMessage = ResManager.getLString("BL_OP_ABORT");
				_Busy = false;
				return;
			}
			// Connected becomes true only here, and the program, verify and disconnect workers all
			// require it.
			Connected = true;
			_Success = true;
			_Busy = false;
		}

		public void AvrBootloaderProgram (string sFilename)
		{
			ThreadStart ts = new ThreadStart (this._AvrBootloaderProgram);
			Thread th = new Thread (ts);
			this.sFilename = sFilename;
			bVerify = false;
			AbortThread = false;
			_Busy=true;
			_Success = false;
			th.Start ();
		}

		void _AvrBootloaderProgram ()
		{
			if (!Connected) {
				_Busy = false;
				return;
			}


			if (ProcessFile (sFilename,bVerify) != 0) {
				_Busy=false;
				return;
			}

			// The device must also confirm the CRC over the data stream, escapes and end marker
			// included.
			if (CrcSupported && CheckCrc () != 0) {
				ErrorMessage = ResManager.getLString ("BL_CRC_ERR");
				_Busy = false;
				return;
			}
			_Success = true;
			_Busy = false;
		}

		/// <summary>
		/// Runs the same worker as programming. Only bVerify differs, which makes ProcessFile send
		/// VERIFY and skip the per-block CONTINUE waits.
		/// </summary>
		public void AvrBootloaderVerify (string sFilename)
		{
			ThreadStart ts = new ThreadStart (this._AvrBootloaderProgram);
			Thread th = new Thread (ts);
			this.sFilename = sFilename;
			bVerify = true;
			AbortThread = false;
			_Busy=true;
			_Success = false;
			th.Start ();
		}

		public void AVRBootloaderDisconnect ()
		{
			ThreadStart ts = new ThreadStart (this._AVRBootloaderDisconnect);
			Thread th = new Thread (ts);
			AbortThread = false;
			_Busy=true;
			_Success = false;
			th.Start ();
		}

		void _AVRBootloaderDisconnect ()
		{
			// When not connected, the worker returns at once and Success stays false.
			if (!Connected) {
				_Busy=false;
				return;
			}
			SerialExit();
			Connected = false;
			_Success = true;
			_Busy=false;
		}

        // Local subroutines

        // Connect to bootlaoder
        int SerialConnect ()
        {
            // Sends the password characters followed by 255, repeating the whole sequence until a
            // CONNECT reply or an abort, with no overall timeout. After each byte it polls with a
            // zero timeout, so it does not wait between bytes.
            int c;

            int signature = 0;
            int i;

            _OneWire = false;

            for (;;)
            {
                for (i = 0; i <= Password.Length; i++)
                {
                    int p;

                    if (i < Password.Length)
                        p = Password[i];
                    else
                        p = 255;

                    Send((byte)p);

                    c = Receive(0);
                    // Reading back the password's second character sets signature. On CONNECT this
                    // turns on one-wire mode, where Send discards echoed bytes. A password of 0 or
                    // 1 characters never sets it.
                    if (Password.Length > 1 && c == Password[1])
                    {
                        signature = 1;
                    }
                    if (c == CONNECT)
                    {
                        if (signature != 0)
                        {
                            Echocount = 1;
                            _OneWire = true;
                        }
                        SendCommand(COMMAND);

                        // Drains replies until SUCCESS or a read timeout; either way the
                        // connection is reported as made.
                        do
                        {
                            c = Receive(TIMEOUT);
                        } while ((c >= 0) && (c != SUCCESS));

                        return 0;
                    }
                    if (AbortThread)
                    {	// abort

                        _Aborted = true;
                        return 1;
                    }
					Thread.Sleep(0);
                    
                }
            }
        }

        // exit bootloader
        void SerialExit ()
        {
            // Sends three commands in order: A5 80, A5 A5, and A5 05 to start the application.
            SendCommand(PROGEND);
            SendCommand(COMMAND);
            SendCommand((byte)eBootloaderCommands.START);
        }

        // read device ID, bootloader revision, buffer size and flash size
        int ReadInfo ()
        {
            // Queries run in a fixed order. The revision is stored even when negative, while a
            // negative signature, buffer size or flash size stops with 1.
            SendCommand((byte)eBootloaderCommands.REVISION);
            _BootloaderRevision = ReadVal();

            SendCommand((byte)eBootloaderCommands.SIGNATURE);
            _DeviceID = ReadVal();

            if (_DeviceID < 0)
                return 1;

            SendCommand((byte)eBootloaderCommands.BUFFSIZE);
            Buffersize = ReadVal();

            if (Buffersize < 0)
                return 1;

            SendCommand((byte)eBootloaderCommands.USERFLASH);
            Flashsize = ReadVal();

            if (Flashsize < 0)
                return 1;

            // A flash size above MAXFLASH would let file addresses run past the end of the Data
            // buffer.
            if (Flashsize > MAXFLASH)
                return 1;

            // success
            return 0;
        }


        //Main Program load file and program/verify it
        int ProcessFile(string fname, bool bVerify)
        {
            // Loads the hex file and copies its data records into Data. It then sends
            // Data[0..nMaxpos] as one escaped stream in blocks of Buffersize source bytes, ending
            // with ESCAPE PROGEND. Returns 0 on success, or 1 with ErrorMessage set.
            uint nMaxpos = 0;
            uint nPos = 0;
            int i;
            int j;
            int k;
            int nOldProgressValue=0;

            HexFile Hexfile = new HexFile (streamMode, firmware);

            _ErrorMessage = "";

            try{
            Hexfile.LoadFile(fname);
            }
	        catch (Exception e)
	        {
                _ErrorMessage = String.Format(ResManager.getLString("BL_FILE_ERR"), e.Message);
		        return 1;
		    }

            // Create data bufer containing whole program
            for (i = 0; i < Hexfile.HexFileLines.Count; i++)
            {
                // Checked for every record type, so any record whose address plus length exceeds
                // the flash size fails the whole load.
                if (Hexfile.HexFileLines[i].Address + Hexfile.HexFileLines[i].NumBytes > Flashsize)
                {
                    _ErrorMessage = ResManager.getLString("BL_FTL");
                    return 1;
                }

                if (Hexfile.HexFileLines[i].RecordType == 0x00)
                {
                    Array.Copy(Hexfile.HexFileLines[i].Data, 0, Data, Hexfile.HexFileLines[i].Address, Hexfile.HexFileLines[i].NumBytes);

                    // nMaxpos ends as the highest address written: a record at 0x100 with 16 bytes
                    // gives nPos 0x110 and nMaxpos 0x10F.
                    nPos = (uint)(Hexfile.HexFileLines[i].Address + Hexfile.HexFileLines[i].NumBytes);
                    if (nMaxpos < nPos - 1)
                    {
                        nMaxpos = nPos - 1;
                    }

                    nPos++;
                }
            }

            if(!bVerify)
            {
                // Program mode
                SendCommand((byte)eBootloaderCommands.PROGRAM);
            }
            else
            {
                // Verify mode
                SendCommand((byte)eBootloaderCommands.VERIFY);
        	    // In verify mode one reply byte is consumed; anything but BADCOMMAND lets the
        	    // stream start.
        	    if (Receive(TIMEOUT)== BADCOMMAND)
		        {	// not supported verify mode
                    _ErrorMessage = ResManager.getLString("BL_VER_UNAV");
		            return 1;
		        }
            }


            nOldProgressValue=0;
            if (ProgressChanged != null)
                ProgressChanged(0);

            // Twice the block size, since each source byte becomes at most two bytes after
            // escaping.
            byte[] buf = new byte [Buffersize * 2];

            j = 0;
            // i counts the source bytes left in the current block; nPos walks every address from 0
            // up to nMaxpos, gaps included.
            i = Buffersize;
            nPos = 0;
            do
            {
                byte dat = Data[nPos];

                // handle escape characters
                if(dat==ESCAPE || dat==0x13) { // ascii XOFF == ESCAPE!
                    // Escaped pairs enter the CRC as sent: 0x13 goes out as 0xA5 0x93, and both
                    // bytes update Crc.
                    buf[j++] = ESCAPE;
                    UpdateCrc(ESCAPE);	// Update CRC
                    dat += ESC_SHIFT;
                }

                buf[j++] = dat;
                UpdateCrc(dat);	// Update CRC

                i--;
                // A block is written after Buffersize source bytes, however many escape bytes it
                // grew to. Programming then waits up to TIMEOUTP for CONTINUE and reports nPos on
                // failure.
                if (i == 0)
                {

                    if (j > 0) {
                        MySerialPort.Write (buf, 0, j); j = 0;
                    }

                    if (!bVerify && Receive (TIMEOUTP) != CONTINUE) {
                        _ErrorMessage = String.Format (ResManager.getLString ("BL_PROG_ERR_ADDR"), nPos);
                        return 1;
                    }
                    i = Buffersize;
                }

                // The last address flushes any partial block, so the end marker follows the final
                // data with no CONTINUE wait for that part.
                if (nPos == nMaxpos)
                {	// end of Page

                    if (j > 0) {
                        MySerialPort.Write (buf, 0, j); j = 0;
                    }

                    // send End pack
					
                    Send(ESCAPE);
                    // These go through Send, so the end marker is part of the CRC that CheckCrc
                    // later checks.
                    Send(PROGEND);
					
                    if (Receive(TIMEOUTP) == SUCCESS)
                    {
                        break;
                    }

                    if (bVerify)
                        _ErrorMessage = ResManager.getLString("BL_VER_FAIL");
                    else
                        _ErrorMessage = ResManager.getLString("BL_PRG_FAIL");

                    return 1;
                }

                // Abort is checked once per byte and after the end test, so the last byte finishes
                // instead of aborting.
                if (AbortThread)
                {	// abort

                    _Aborted = true;
                    _ErrorMessage = ResManager.getLString("BL_OP_ABORT");
                    return 1;
                }

                // Progress
                k = (int)((float)nPos / nMaxpos * 100);
                // The percentage is recomputed for every byte but reported only when its integer
                // value changes; with nMaxpos 999, nPos 500 gives 50.
                if (k != nOldProgressValue)
                {
                    nOldProgressValue = k;
                    if (ProgressChanged != null)
                        ProgressChanged(k);
                }

                Thread.Sleep(0);

                nPos++;

            } while (true);
            if (nOldProgressValue != 100)
            {
                if (ProgressChanged != null)
                    ProgressChanged(100);
            }

            // Save Bytes written
            _BytesWritten = (int)nMaxpos;

            //OK
            return 0;
        }

        // Basic communication functions
        void Send (byte vcByte)
        {
            // In one-wire mode, Echocount counts the bytes sent since the last SendCommand, and
            // from the second byte on one byte is read and dropped before each send. For a
            // command, nothing is read before the 0xA5 prefix, and its echo is read before the
            // command byte goes out.
            if (Echocount != 0)
            {
                if (Echocount > 1)
                {
                    Receive(0);
                }
                Echocount++;
            }

            acBuffer[0] = vcByte;
            try {
                MySerialPort.Write (acBuffer, 0, 1);
            } catch {
                return;
            }
            UpdateCrc(vcByte);
        }

        short Receive(int vnTimeout)
        {
            // Any read failure, including a timeout, gives -1; otherwise the result is the byte
            // value 0 to 255.
            MySerialPort.ReadTimeout = vnTimeout;
            try {
                return (short)MySerialPort.ReadByte();
            } catch {
                return -1;
            }
        }

        void SendCommand (byte vcCommand)
        {
            // Reset to 1 only when already nonzero, so echo handling restarts with each command in
            // one-wire mode and stays off otherwise.
            if (Echocount != 0)
            {
                Echocount = 1;
            }

            Send(COMMAND);
            Send(vcCommand);
        }

        void UpdateCrc(byte vcByte)
        {
            int i;

            // Processes the byte low bit first: eight times, shift right and XOR with 0xA001
            // whenever the bit shifted out was 1.
            Crc ^= vcByte;

            for (i = 8; i > 0; --i)
            {
                if ((Crc & 1) != 0)
                    Crc = (ushort)((Crc >> 1) ^ 0xA001);
                else
                    Crc = (ushort)(Crc >> 1);
            }
        }

        // read crc
        int CheckCrc()
        {
            ushort tmpCrc;

            SendCommand((byte)eBootloaderCommands.CHECK_CRC);

            // BADCOMMAND gives 2, meaning no CRC support; any other reply byte is consumed and the
            // check goes on.
            if (Receive(TIMEOUT) == BADCOMMAND)
                return 2;

            // The snapshot is needed because sending the two bytes updates Crc too; feeding this
            // CRC its own value low byte first leaves Crc at zero.
            tmpCrc = Crc;

            Send((byte)((tmpCrc) & 0xff));
            Send((byte)((tmpCrc >> 8) & 0xff));

            if (Receive(TIMEOUT) == SUCCESS)
                return 0;

            return 1;
        }

        // Read some value
        int ReadVal ()
        {
            int c;
            // State 257 waits for ANSWER, 256 reads a length byte, states 4 to 2 take value bytes
            // high byte first, and state 1 expects SUCCESS. For A8 03 12 34 AA, length 3 covers
            // two value bytes plus the status byte, giving 0x1234. A timeout returns -1; FAIL or a
            // bad length returns -2.
            int state = 257;	// waiting for answer
            int RetVal = 0;

            for (;;)
            {
                c = Receive(TIMEOUT);

                if (c == -1)
                    return -1;

                switch (state)
                {
                case 257:
                    // Bytes other than FAIL and ANSWER are skipped here, such as an echoed command
                    // byte.
                    if (c == FAIL)
                        return -2;
                    if (c == ANSWER)
                        state = 256;
                    break;
                case 256:	// length byte
                    // Length 1 returns 0 with no value bytes; length 0 or above 4 falls to default
                    // and returns -2.
                    state = c;
                    break;
                case 2:
                case 3:
                case 4:
                    RetVal = (RetVal * 256) + c;
                    state--;
                    break;
                case 1:
                    if (c == SUCCESS)
                        return RetVal;
                    return -2;
                default:
                    return -2;
                }
            }
        }
    }

}
