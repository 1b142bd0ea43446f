using System;
using System.Net.Sockets;
using System.Text;

namespace _680xAssembler
{
    /// <summary>
    /// Runs on its own thread while debugging: reads what the emulator sends on frmMain.mySocket
    /// and hands it on through LineOut until RequestStop is called.
    /// </summary>
    public class Worker
    {
        private volatile bool shouldStop = false;

        public event EventHandler LineOut;

        public void DoWork()
        {
            byte[] buffer = new byte[1024];
            while (!shouldStop)
            {
                try
                {
                    if (frmMain.mySocket == null || !frmMain.mySocket.Connected)
                        break;
                    if (frmMain.mySocket.Poll(100000, SelectMode.SelectRead))
                    {
                        int bytes = frmMain.mySocket.Receive(buffer);
                        if (bytes == 0)
                            break;
                        if (LineOut != null)
                            LineOut(Encoding.ASCII.GetString(buffer, 0, bytes));
                    }
                }
                catch
                {
                    break;
                }
            }
        }

        public void RequestStop()
        {
            shouldStop = true;
        }
    }
}
