/*
 * Identifies a server by a packed IPv4 address and a port, with equality and hashing over both
 * fields, so it can key dictionaries and the rules cache. Address and ToString unpack the address
 * into dotted form.
 */
using System;
using System.Net;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Identifies a server by its IPv4 address (host order, as Steam reports it) and query port.
    /// </summary>
    public struct ServerKey : IEquatable<ServerKey>
    {
        public ServerKey(uint ipAddress, int port)
        {
            IpAddress = ipAddress;
            Port = port;
        }

        public uint IpAddress { get; private set; }

        public int Port { get; private set; }

        public IPAddress Address
        {
            // The most significant byte comes first: 0x0A000005 unpacks to 10.0.0.5.
            get { return new IPAddress(new[] { (byte)(IpAddress >> 24), (byte)(IpAddress >> 16), (byte)(IpAddress >> 8), (byte)IpAddress }); }
        }

        public bool Equals(ServerKey other)
        {
            return IpAddress == other.IpAddress && Port == other.Port;
        }

        public override bool Equals(object obj)
        {
            return obj is ServerKey && Equals((ServerKey)obj);
        }

        public override int GetHashCode()
        {
            // The address is multiplied by 397 before XOR with the port, so equal keys always
            // produce equal hashes.
            return (int)IpAddress * 397 ^ Port;
        }

        public override string ToString()
        {
            return Address + ":" + Port;
        }
    }
}
