// Device stand-ins: a pseudo-terminal whose master side a device serves; the program opens SlaveName as its serial port.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Devices
{
    public sealed class Pty : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int poll(PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int action, byte[] termios);

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        int fd;

        public string SlaveName { get; }

        public Pty()
        {
            fd = posix_openpt(O_RDWR | O_NOCTTY);
            if (fd < 0 || grantpt(fd) != 0 || unlockpt(fd) != 0)
                throw new InvalidOperationException("no pseudo-terminal");
            byte[] t = new byte[256];
            if (tcgetattr(fd, t) == 0) { cfmakeraw(t); tcsetattr(fd, 0, t); }
            SlaveName = Marshal.PtrToStringAnsi(ptsname(fd));
        }

        /// <summary>Reads what the program wrote; 0 bytes when nothing came within timeoutMs.</summary>
        public int Read(byte[] buffer, int timeoutMs)
        {
            var p = new[] { new PollFd { fd = fd, events = 1 } };
            if (poll(p, 1, timeoutMs) <= 0 || (p[0].revents & 1) == 0)
            {
                if (p[0].revents != 0) Thread.Sleep(timeoutMs); // slave not open yet (POLLHUP)
                return 0;
            }
            long n = read(fd, buffer, (IntPtr)buffer.Length).ToInt64();
            return n > 0 ? (int)n : 0;
        }

        public void Write(byte[] data)
        {
            write(fd, data, (IntPtr)data.Length);
        }

        public void Dispose()
        {
            if (fd >= 0) { close(fd); fd = -1; }
        }
    }
}
