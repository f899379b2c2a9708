/*
 * Holds a date-rolled append logger, the entry point that runs frmNavegador, a Message parsed from
 * newline-separated text, two event-argument types and a TCP client. Start launches a thread in
 * StartListening, which connects and posts one receive. ReceiveCallback then keeps reposting with
 * the same StateObject, so partial text carries across reads. Each part ending in <EOF> is parsed
 * and raised through NotificationMessage, while connection loss and socket errors raise
 * NotificationNotListening. Stop and a zero-byte read both clear verify and set receiveDone, which
 * lets the listening thread close the socket.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using System.IO;
using System.Reflection;

namespace EvdaRia
{
    /// <summary>
    /// Appends lines to a per-day file named yyyy-MM-dd.log in a logs folder beside the executing
    /// assembly, and writes nothing unless it was built with logging on.
    /// </summary>
    public class LogObject
    {
        private bool logOn = false;
        private string logPath;
        private DateTime lastDate;

        private string logFileNameExtension = "log";
        
        /// <summary> 
        /// Nome da Pasta que contém a srruta onde será salvo o log. O Nome da Pasta será criado junto do diretório da Aplicação caso não exista.
        /// </summary>
        private string logFolderDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary> 
        /// Nome da Pasta que será gravado
        /// </summary>
        private string logFolder = "logs";

        public LogObject(bool turnLogOn)
        {
            if(turnLogOn){
                TurnLogOn();
            }
        }

        private void TurnLogOn()
        {
            this.lastDate = DateTime.Now.Date;
            SetLogPath();

            this.logOn = true;
        }

        private void SetLogPath()
        {
            string logFolderPath = Path.Combine(logFolderDirectory,logFolder); // Unir o path do executavel com o nome da pasta

            if (!Directory.Exists(logFolderPath)) // Verifica se a pasta existe
            {
                Directory.CreateDirectory(logFolderPath);
            }

            // Only the date part is used, so every line written on one day lands in the same file.
            logPath = Path.Combine(logFolderPath,DateTime.Now.Date.ToString( "yyyy-MM-dd" ) + "." + logFileNameExtension);

            // Cleanup runs only when a new day's file is created, and it removes just the file
            // dated exactly seven days earlier, so older files are not matched.
            if (!System.IO.File.Exists(this.logPath))
            {
                // Cria o arquivo de Log
                FileInfo fileLog = new FileInfo(this.logPath);

                FileStream fs = fileLog.Create();
                fs.Close();

                // Excluir os arquivos antigos
                string fileDel = Path.Combine(logFolderPath,DateTime.Now.AddDays(-7).Date.ToString("yyyy-MM-dd") + "." + this.logFileNameExtension);

                if (System.IO.File.Exists(fileDel))
                {
                    System.IO.File.Delete(fileDel);
                }
            }
        }

        /// <summary>
        /// Does nothing while logging is off. Each call opens the file, appends txt and a line
        /// break, and closes it, so nothing stays buffered between calls.
        /// </summary>
        public void log(string txt)
        {
            if (this.logOn)
            {
                if (this.lastDate != DateTime.Now.Date)
                {
                    this.lastDate = DateTime.Now.Date;
                    SetLogPath();
                }

                FileInfo fileLog = new FileInfo(this.logPath);

                // Abre o arquivo texto
                StreamWriter arquivo = fileLog.AppendText();

                arquivo.WriteLine( txt );

                arquivo.Close();
            }
        }
    }
}
namespace EvdaRia
{

    static class Program
    {
		        
		# region . . . [ Methods ] . . .
        /// <summary>
        /// The main thread is marked multithreaded apartment, and Application.Run blocks on
        /// frmNavegador's message loop until that form closes.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new frmNavegador());
        }
        #endregion
    }
}
namespace EvdaRia
{
    /// <summary>
    /// Carries to subscribers either a parsed Message or an error placeholder from the blank
    /// constructor.
    /// </summary>
    public class NotificationMessageEventArgs : EventArgs {

		#region . . . [ Properties ] . . .
        private Message message;
        public Message Message {
            get { return message; }
            set { message = value; }
        }
		#endregion

		#region . . . [ Constructors ] . . .

        public NotificationMessageEventArgs() { }
		#endregion
    }
}
namespace EvdaRia
{

    /// <summary>
    /// Raised through NotificationNotListening, and the client sets Stop to true each time it
    /// raises one.
    /// </summary>
    public class NotListengingMessageEventArgs : EventArgs
    {
		#region . . . [ Properties ] . . .

		private bool stopServer;
		public bool Stop
		{
			get { return stopServer; }
			set { stopServer = value; }
		}
		#endregion

		#region . . . [ Constructors ] . . .
		public NotListengingMessageEventArgs() { }
		#endregion
	}
}
namespace EvdaRia
{
    /// <summary>
    /// A message in three parts: a positive numeric id, a sender and a body that may span several
    /// lines. The setters are private, so values change only through Parse or SetErrorBody.
    /// </summary>
    public class Message
    {
        public static Regex lineBreakRegex = new Regex("\\n");

        //
        //  Atributes
        //
        #region . . . [ Atributes ] . . .

        #region Id
        private long _id;
        public long Id
        {
            get { return _id; }
            private set { _id = value; }
        }
        #endregion

        #region Sender
        private string _sender;
        public string Sender
        {
            get { return _sender; }
            private set { _sender = value; }
        }
        #endregion

        #region Body
        private string body;
        public string Body
        {
            get { return body; }
            private set { body = value; }
        }
        #endregion

        #endregion

        //
        //  Constructors
        //
		#region . . . [ Contructors ] . . .

        #region Message constructor
        public Message( string stringToParse ) 
        {
            Parse( stringToParse );
        }
        #endregion

        #region Blank message constructor
        /// <summary>
        /// Placeholder for socket errors: Id -1 and sender Error set it apart from parsed messages,
        /// whose Id is at least 1.
        /// </summary>
        public Message()
        {
            Id = -1;
            Sender = "Error";
            Body = "";
        }
        #endregion

		#region SetErrorBody method
		public void SetErrorBody( string errorMessage )
        {
            Body = errorMessage;
        }
		#endregion

		#region Parse method
		/// <summary>
		/// Part 0 becomes the id, part 1 the sender, and parts 2 onward are joined back with
		/// newlines. For example, "12\nSRV\nHi\nthere" gives Id 12, Sender SRV and Body
		/// "Hi\nthere".
		/// </summary>
		public void Parse( string stringToParse )
        {
            string[] lines = lineBreakRegex.Split( stringToParse );
            long id = 0;
            string sender = "";
            string body = "";

            if ( lines.Length < 3 )
            {
                throw new Exception("Invalid message format.");
            }

            for ( int i = 0; i < lines.Length; i++ )
            {
                string line = lines[i];

                if ( i == 0 )
                {
                    
                    id = System.Convert.ToInt64( line );
                }
                else if ( i == 1 )
                {
                    sender = line;
                }
                else if ( i == 2 )
                {
                    body = line;
                }
                else
                {
                    body += "\n" + line;
                }
            }

            // All checks run before any property is set, so a Parse that throws, including on a
            // non-numeric id, leaves the previous values unchanged.
            if ( id < 1 )
            {
                throw new Exception( "Invalid Id." );
            }
            if ( sender.Length == 0 )
            {
                throw new Exception( "Blank message sender." );
            }
            if ( body.Length == 0 )
            {
                throw new Exception( "Blank message body." );
            }

            this.Id = id;
            this.Sender = sender;
            this.Body = body;
        }
		#endregion

		#endregion
	}
}
namespace EvdaRia
{
    /// <summary>
    /// State for one receive: reads are up to 2048 bytes, and sb collects the decoded text. The
    /// decoder keeps a character split between two reads until its last bytes arrive.
    /// </summary>
    public class StateObject
    {
        public const int BufferSize = 2048;
        public byte[] buffer = new byte[BufferSize];
        public Decoder decoder = Encoding.UTF8.GetDecoder();
        public StringBuilder sb = new StringBuilder();
        public Socket workSocket = null;
    }
}
namespace EvdaRia
{
    /// <summary>
    /// TCP client that reads &lt;EOF&gt;-terminated messages from one server, raises them as events
    /// and sends short replies over the same socket.
    /// </summary>
    public class MessageSocketClient
    {
		#region . . . [ Private Fields ] . . .
        public event EventHandler<NotificationMessageEventArgs> NotificationMessage;
        public event EventHandler<NotListengingMessageEventArgs> NotificationNotListening;

        private string endOfMessageString = "<EOF>";
        private int port;
        private IPAddress serverIPAddress;
        /// <summary>
        /// connectDone releases StartListening after the connect, and receiveDone releases its
        /// receive wait. Neither event is ever reset, so once set it stays signaled.
        /// </summary>
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);
        private volatile Socket clientSocket;
        private volatile bool verify = true;
        private Thread thread;
        private bool configurationOk;
		#endregion

		#region . . . [ Constructors ] . . .
        /// <summary>
        /// Resolves host through DNS and keeps the first IPv4 address. A lookup failure shows a
        /// message box and clears configurationOk, so Start does nothing. A host with no IPv4
        /// address leaves serverIPAddress null, so building the endpoint throws and a not-listening
        /// notification goes out.
        /// </summary>
        public MessageSocketClient(int pport, string host) 
        {
            connectDone = new ManualResetEvent(false);
            receiveDone = new ManualResetEvent(false);

            
            try
            {
                // buscando host baseado no hostname
                IPHostEntry hostEntry = Dns.GetHostEntry(host);
                IPAddress[] addressList = hostEntry.AddressList;
                IPAddress ipHost = null;
                foreach (var item in addressList)
                {
                    if (item.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        ipHost = item;
                        break;
                    }
                }

                port = pport;
                serverIPAddress = ipHost;
                configurationOk = true;
            }
            catch (Exception)
            {
                MessageBox.Show("As Configurações de IP/Porta do Servidor de Mensagens não estão corretas.");
                configurationOk = false;
            }
        }
		#endregion

		#region . . . [ Methods ] . . .

		#region Start method
		public void Start()
		{
			if (configurationOk)
			{
				thread = new Thread(StartListening);
				thread.Start();
			}
		}
		#endregion

		#region Stop method
		public void Stop()
		{
			// Clearing verify before signaling makes the woken loop exit instead of posting
			// another receive.
			verify = false;
			// Ends the receive loop of StartListening, which shuts the socket down and closes it.
			receiveDone.Set();
			// With bad configuration Start made no thread.
			if (thread != null && !thread.Join(1000))
			{
				thread.Abort();
			}
		}
		#endregion

		#region StartListening method
		private void StartListening()
        {
            try
            {
                IPEndPoint endpoint = new IPEndPoint(serverIPAddress, port);
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                clientSocket.BeginConnect(endpoint,new AsyncCallback( ConnectCallback ),clientSocket);

                connectDone.WaitOne();
                verify = true;
                
                // Receive posts only the first read and ReceiveCallback reposts itself, so the
                // thread waits in WaitOne until Stop or a zero-byte read sets receiveDone with
                // verify already cleared.
                while (verify)
                {
                    Receive( clientSocket );
                    receiveDone.WaitOne();
                }

                clientSocket.Shutdown(SocketShutdown.Both);
                clientSocket.Close();
            }
            catch (Exception)
            {
                SendNotListeningNotification();
            }
        }
		#endregion

		#region ConnectCallback method
		/// <summary>
		/// Runs on a pool thread, with the socket passed back through AsyncState. A failed
		/// EndConnect raises the not-listening notification instead of setting connectDone.
		/// </summary>
		private void ConnectCallback( IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                client.EndConnect(ar);
                connectDone.Set();
            }
            catch (Exception)
            {
                SendNotListeningNotification();
            }
        }
		#endregion

		#region Receive method
		/// <summary>
		/// Starts the receive chain with a fresh StateObject, so pending text begins empty. If
		/// BeginReceive throws, the error goes out as a placeholder Message.
		/// </summary>
		private void Receive(Socket client)
        {
            try 
            {
                StateObject state = new StateObject();
                state.workSocket = client;
                client.BeginReceive( state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state );
            }
            catch(Exception e) 
            {
                Message message = new Message();
                message.SetErrorBody( string.Format( "SocketException : {0}", e.ToString() ) );
                SendMessageNotification( message );
            }
        }
		#endregion

		#region ReceiveCallback method
		private void ReceiveCallback( IAsyncResult ar )
        {
            try 
            {
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                int read = client.EndReceive( ar );

                // No bytes: the server closed the connection. The receive chain ends and
                // StartListening closes the socket.
                if ( read == 0 )
                {
                    verify = false;
                    receiveDone.Set();
                    SendNotListeningNotification();
                    return;
                }

                // GetMaxCharCount(read) is only an upper bound, so just the count that GetChars
                // returns is appended.
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount( read )];
                state.sb.Append( chars, 0, state.decoder.GetChars( state.buffer, 0, read, chars, 0 ) );

                // Splitting waits until there is a subscriber and more than one pending character.
                // Until then the text keeps growing in sb.
                if ( NotificationMessage != null && state.sb.Length > 1 )
                {
                    String messagesStringReceived = state.sb.ToString( );

                    Regex regex = new Regex( endOfMessageString );
                    // <EOF> holds no regex metacharacters, so it splits as literal text. The text
                    // after the last <EOF> is a message not yet ended: it stays in sb for the next
                    // read.
                    String[] stringMessagesArray = regex.Split( messagesStringReceived );

                    // The last element is kept below. Example: "5\nSRV\nHi<EOF>7\nSR" splits into
                    // "5\nSRV\nHi", raised as Id 5 from SRV, and "7\nSR", which waits for more
                    // bytes. Text that ends in <EOF> leaves an empty last element, so sb restarts
                    // empty.
                    for (int i = 0; i < stringMessagesArray.Length - 1; i++)
                    {
                        string stringToParse = stringMessagesArray[i];
                        if ( stringToParse.Length > 0 )
                        {
                            try
                            {
                                Message receivedMessage = new Message( stringToParse );
                                SendMessageNotification( receivedMessage );                                
                            }
                            catch (Exception exception) 
                            {
                                // A part that fails Parse sends notInterpretedMessage and shows
                                // the error, and the later parts are still handled.
                                SendNotInterpretedMessageWarning( );
                                MessageBox.Show( exception.Message );
                            }
                        }
                    }

                    state.sb = new StringBuilder( stringMessagesArray[stringMessagesArray.Length - 1] );
                }

                // Reposts with the same state so sb and the decoder carry over. Any exception in
                // this callback ends the chain with a not-listening notification.
                client.BeginReceive( state.buffer, 0, StateObject.BufferSize, 0,
                    new AsyncCallback( ReceiveCallback ), state );
            }
            catch ( Exception )
            {
                SendNotListeningNotification();
            }
        }
		#endregion

		#region Send method
		/// <summary>
		/// Appends &lt;EOF&gt; so replies are framed the way incoming messages are, then sends them
		/// as UTF-8 without waiting.
		/// </summary>
		private void Send( Socket client, String data )
        {
            data = data + endOfMessageString;
            byte[] byteData = Encoding.UTF8.GetBytes(data);

            client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), client);
        }
		#endregion

		#region SendCallback method
		private void SendCallback( IAsyncResult ar )
        {
            try {
                Socket client = (Socket) ar.AsyncState;
            } catch ( Exception e ) {
                Message message = new Message();
                message.SetErrorBody( string.Format( "SocketException : {0}", e.ToString() ) );
				SendMessageNotification( message );
            }
        }
		#endregion

		#region SendReadConfirmation method
		/// <summary>
		/// For Id 12 from SRV this sends "confirmMessageRead\n12\nSRV&lt;EOF&gt;".
		/// </summary>
		public void SendReadConfirmation( Message message )
        {
            string data = string.Format( "{0}\n{1}\n{2}", "confirmMessageRead", message.Id.ToString(), message.Sender );
            Send( clientSocket, data );
        }
		#endregion

		#region SendNotInterpretedMessageWarning method
		public void SendNotInterpretedMessageWarning()
        {
            string data = "notInterpretedMessage";
            Send( clientSocket, data );
        }
		#endregion

		#region SendMessageNotification method
		/// <summary>
		/// Copies the delegate before invoking and passes a new object as sender. Handlers run on
		/// the receiving or failing thread, not the UI thread.
		/// </summary>
		private void SendMessageNotification( Message message )
        {
            EventHandler<NotificationMessageEventArgs> evt = NotificationMessage;
            NotificationMessageEventArgs args = new NotificationMessageEventArgs() { Message = message };
            evt( new object(), args );
        }
		#endregion

		#region SendNotListeningNotification method
		/// <summary>
		/// The catch swallows every exception from the invoke, including the one thrown when no
		/// handler is attached, so error paths calling this do not throw further.
		/// </summary>
		private void SendNotListeningNotification()
        {
            try
            {
                EventHandler<NotListengingMessageEventArgs> evt = NotificationNotListening;
                NotListengingMessageEventArgs args = new NotListengingMessageEventArgs() 
                { 
                    Stop = true
                };

                evt( new object(), args );
            }
            catch (Exception)
            {
            }
        }
		#endregion

		#endregion
	}
}
