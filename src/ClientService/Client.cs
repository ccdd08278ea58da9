/*
 * A single process-wide TCP connection to port 11000, kept in static fields. Connect must succeed
 * before SendMess or TakeMess are used. Messages are UTF-16 text ended by '\r'. SendMess adds that
 * terminator, and TakeMess joins successive reads through mstrMessage and a stateful decoder until
 * a terminator arrives. Close releases the stream and socket and clears the connected flag that
 * Status reports.
 */
using UnityEngine;
using System;
using System.Net.Sockets;

namespace ClientService
{
    public static class Client
    {

        private static TcpClient client = null;



        private static NetworkStream serverStream;

        // Text read after the last '\r', the start of the next message, kept for the next TakeMess.
        private static string mstrMessage;
        /// <summary>
        /// The decoder keeps state between reads, so a UTF-16 character split across two reads is
        /// completed on the next one. Connect resets it for each new connection.
        /// </summary>
        private static System.Text.Decoder decoder = System.Text.Encoding.Unicode.GetDecoder();

        private static string IP;
        private static bool connected = false;

        public static bool Status() {
            return connected;
        }

        public static void Close()
        {
            serverStream.Close();
            client.Close();
			connected = false;
        }

        /// <summary>
        /// An IOException, such as a send timeout, closes the connection and marks it disconnected;
        /// other exceptions reach the caller.
        /// </summary>
        public static void SendMess(byte[] message)
        {
            try
            {
                serverStream.Write(message, 0, message.Length);
                serverStream.Flush();
            }
            catch (System.IO.IOException ex)
            {

                Debug.Log("Соединение с сервером разорвано.");
                Close();
            }

        }

        public static void SendMess(string message)
        {
            try
            {
                // Encoding.Unicode uses two bytes per character, so "hi" plus the terminator is
                // sent as 6 bytes.
                Byte[] resultsB = System.Text.Encoding.Unicode.GetBytes(message + "\r");
                SendMess(resultsB);

            }
            catch (System.IO.IOException ex)
            {

                Debug.Log("Соединение с сервером разорвано.");

            }

        }


        /// <summary>
        /// Makes a single read and returns everything up to the last '\r'; the text after it is kept
        /// for the next call. Returns null if no '\r' has arrived or the read failed, including a
        /// 1-second receive timeout.
        /// </summary>
        public static string TakeMess()
        {
            try
            {
                byte[] inStream = new byte[client.ReceiveBufferSize];
                // Blocks for at most the 1-second ReceiveTimeout; a timeout throws and ends in the
                // catch below, which returns null.
                int count = serverStream.Read(inStream, 0, client.ReceiveBufferSize);
                char[] chars = new char[count];
                string retm = mstrMessage + new string(chars, 0, decoder.GetChars(inStream, 0, count, chars, 0));

                // For received text "A\rB\rC", the call returns "A\rB" and keeps "C", so several
                // complete messages arrive joined by '\r' and the caller must split them.
                int len = retm.LastIndexOf('\r');
                // This runs before the null check, so with no '\r' present the whole text
                // (Substring(0)) is kept for the next read.
                mstrMessage = retm.Substring(len + 1);
                if (len == -1)
                {
                    return null;
                }

                retm = retm.Substring(0, len);
                return retm;


            }

            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }



        }

        /// <summary>
        /// Returns true only when a new connection is made during this call; it returns false when
        /// already connected or when the server does not answer within 3 seconds.
        /// </summary>
        public static bool Connect(string serverIP)

        {
            try
            {
                if (!connected)
                {


                    client = new TcpClient();

                    client.ReceiveTimeout = 1000;
                    client.SendTimeout = 1000;

                    Debug.Log("Client Started");
                    IAsyncResult result = client.BeginConnect(serverIP, 11000, null, null);
                    // On timeout the socket is closed and TimeoutException is thrown, which the
                    // catch below turns into a false result.
                    if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(3), false))
                    {
                        client.Close();

                        throw new TimeoutException();
                    }



                    Debug.Log("Client Socket Program - Server Connected ...");


                    serverStream = client.GetStream();
                    mstrMessage = string.Empty;
                    decoder.Reset();
                    // This also sets the size of each TakeMess read, because TakeMess reads up to
                    // ReceiveBufferSize bytes.
                    client.ReceiveBufferSize = 2048;

                    connected = true;
                }
                else
                {
                    Debug.Log("Соединение уже было произведено.");
                    return false;
                }
            }

            catch (Exception e)
            {
                Debug.Log("Сервер не отвечает.");
                client.Close();
                connected = false;
            }
            return connected;
        }

        //
        // Encode plain text string into base64 data
        //
        // returns
        //  base64 encoded string
        //
        static public string Base64Encode(string plainText)
        {
            // The text is encoded as UTF-16 before conversion, so "A" becomes the bytes 41 00 and
            // encodes as "QQA=".
            var plainTextBytes = System.Text.Encoding.Unicode.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        //
        // Decode base64 encoded data into plain text string
        //
        // returns
        //  Decoded plain text string. or null if error
        //
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                // The bytes are read back as UTF-16, so this matches only Base64Encode output;
                // input that is not valid base64 gives null.
                var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
                return System.Text.Encoding.Unicode.GetString(base64EncodedBytes);
            }
            catch (Exception e)
            {
                Console.WriteLine(String.Format("Код Ошибки:{0} распаковки.", e.Message));
                return null;
            }
        }
    }
}
