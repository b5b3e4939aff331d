using System;
using System.Runtime.InteropServices;
using System.IO.Pipes;
using System.Text;

namespace CaltaZa
{
    /// <summary>
    /// Listens on the local pipe "CaltaZaPipe" for open and compile requests. Each message
    /// is UTF-16 text made of ';'-separated tokens, e.g. "-c;-f;C:\a.fx".
    /// </summary>
    class PipeClient
    {
        /// <summary>パイプクライアント</summary>
        protected static NamedPipeClientStream pipeClient;

        /// <summary>受信したメッセージ</summary>
        protected static byte[] received;

        /// <summary>イベントハンドラ</summary>
        public static event StringEventHandler ReceivedMessage;

        /// <summary>開始</summary>
        /// <param name="pipehandle">パイプ名</param>
        /// <param name="interval">参照間隔</param>
        public static void Start(string pipehandle, int interval)
        {
            pipeClient = new NamedPipeClientStream(".", "CaltaZaPipe", PipeDirection.In, PipeOptions.Asynchronous);

            try
            {
                // Waits up to 3000 ms for the server. On failure the client is disposed and no
                // read loop starts.
                pipeClient.Connect(3000);
            }
            catch (Exception)
            {
                PipeClient.Dispose();
                return;
            }

            if (pipeClient.IsConnected)
            {
                PipeClient.BeginRead();
            }
        }

        /// <summary>読み込み開始</summary>
        private static void BeginRead()
        {
            // A fresh zeroed buffer for each read keeps bytes of a longer earlier message out of
            // this one. 256 bytes hold 128 UTF-16 chars; a longer message arrives in pieces that
            // are parsed separately.
            received = new byte[256];
            try
            {
                // ObjectDisposedException is swallowed so the loop stops quietly once the pipe is
                // disposed.
                pipeClient.BeginRead(received, 0, received.Length, new AsyncCallback(PipeClient.ReceiveCallback), null);
            }
            catch(ObjectDisposedException){}
        }

        /// <summary>読み込み終了処理</summary>
        /// <param name="result"></param>
        private static void ReceiveCallback(IAsyncResult result)
        {
            // This runs on a pool thread, not the UI thread, so ReceivedMessage handlers must
            // marshal to the UI themselves.
            // A pipe disposed here or closed by the host (a reset, or 0 bytes read) ends the loop.
            int count;
            try
            {
                count = pipeClient.EndRead(result);
            }
            catch(ObjectDisposedException)
            {
                return;
            }
            catch(System.IO.IOException)
            {
                return;
            }
            if (count == 0)
            {
                return;
            }

            string text = Encoding.Unicode.GetString(received);
            // The text ends at the first NUL padding char.
            int length = text.IndexOf('\0');
            if (length > 0)
            {
                text = text.Substring(0, length);
            }

            bool compile = false;
            string filename = null;

            string[] args = text.Split(';');
            for (int i = 0; i < args.Length; i++)
            {
                switch(args[i])
                {
                    case "-c":
                        compile = true;
                        continue;

                    case "-f":
                        // A path to a file that does not exist is dropped; i++ skips the path
                        // token either way.
                        if (i + 1 < args.Length && System.IO.File.Exists(args[i + 1]))
                        {
                            filename = args[i + 1];
                        }
                        i++;
                        break;
                }
            }

            // "-c" alone raises nothing; a request needs an existing file.
            if (!string.IsNullOrEmpty(filename))
            {
                PipeClient.OnReceivedMessage(filename, compile);
            }

            // Re-armed after every message so reading goes on until the pipe is closed.
            PipeClient.BeginRead();
        }

        /// <summary>メッセージ受信時に呼び出す</summary>
        public static void OnReceivedMessage(string message, bool compile)
        {
            if (PipeClient.ReceivedMessage != null)
            {
                PipeClient.ReceivedMessage.Invoke(message, compile);
            }
        }

        /// <summary>停止</summary>
        public static void End()
        {
            PipeClient.Dispose();
        }

        /// <summary>終了</summary>
        public static void Dispose()
        {
            if (pipeClient != null)
            {
                pipeClient.Dispose();
            }
        }

    }
}
