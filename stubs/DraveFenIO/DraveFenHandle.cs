// Stand-in for the maker's device SDK. No device is driven: the connected devices are read from a
// JSON file, the path in DRAVEFEN_DEVICES (default devices.json beside the program), read again on
// every call so that a device removed from the file is seen as unplugged. "Networks" lists what a
// device's Wi-Fi scan finds. Writes to a device's memory or password are saved back into the file;
// a device with "FailWrites": true refuses them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace DraveFen.SDK.DraveFenIO
{
    public class DraveFenHandle
    {
        private static readonly object fileLock = new object();

        private class Device
        {
            public string Serial = "";
            public string Description = "";
            public bool Interface;
            public string Password = "";
            public bool FailWrites;
            public int[] Memory = new int[0];
            public string[] Networks = new string[0];
        }

        private DraveFenHandle(Device device)
        {
            SerialNumber = device.Serial;
            Description = device.Description;
            IsInterface = device.Interface;
        }

        public string SerialNumber { get; }

        public string Description { get; }

        /// <summary>An interface adapter rather than a concrete device.</summary>
        public bool IsInterface { get; }

        /// <summary>The device's password; empty when the device is not protected.</summary>
        public string Password { get { return Find().Password; } }

        /// <summary>False once the device has been unplugged (removed from the file).</summary>
        public bool IsConnected { get { return Load().Any(d => d.Serial == SerialNumber); } }

        private static string DevicesFile
        {
            get { return Environment.GetEnvironmentVariable("DRAVEFEN_DEVICES") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.json"); }
        }

        /// <summary>Opens every connected device.</summary>
        public static DraveFenHandle[] OpenAll()
        {
            return Load().Select(d => new DraveFenHandle(d)).ToArray();
        }

        /// <summary>The Wi-Fi networks that the device sees.</summary>
        public string[] ScanNetworks()
        {
            return Find().Networks;
        }

        public int[] ReadMemory()
        {
            return Find().Memory;
        }

        /// <summary>Writes values into memory from address on; the memory grows to fit.</summary>
        public void WriteMemory(int address, int[] values)
        {
            Update(device =>
            {
                if (device.Memory.Length < address + values.Length)
                {
                    Array.Resize(ref device.Memory, address + values.Length);
                }
                Array.Copy(values, 0, device.Memory, address, values.Length);
            });
        }

        public void SetPassword(string password)
        {
            Update(device => device.Password = password);
        }

        private Device Find()
        {
            Device device = Load().FirstOrDefault(d => d.Serial == SerialNumber);
            if (device == null)
            {
                throw new IOException("device " + SerialNumber + " is not connected");
            }
            return device;
        }

        private void Update(Action<Device> change)
        {
            lock (fileLock)
            {
                List<Device> devices = Load();
                Device device = devices.FirstOrDefault(d => d.Serial == SerialNumber);
                if (device == null || device.FailWrites)
                {
                    throw new IOException("device " + SerialNumber + " refused the write");
                }
                change(device);
                File.WriteAllText(DevicesFile, JsonConvert.SerializeObject(devices, Formatting.Indented));
            }
        }

        private static List<Device> Load()
        {
            lock (fileLock)
            {
                return File.Exists(DevicesFile) ? JsonConvert.DeserializeObject<List<Device>>(File.ReadAllText(DevicesFile)) : new List<Device>();
            }
        }
    }
}
