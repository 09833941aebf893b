using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraveFen.AccountService;
using Telerik.WinControls.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DraveFen.WifiWizard.Tests
{
    /// <summary>Opens the wizard as Program.Main does and drives it through its own controls.</summary>
    internal static class Harness
    {
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "wifiwizard-tests-" + Process.GetCurrentProcess().Id);
        internal static readonly string Opened = Path.Combine(Folder, "opened.txt");
        private static AccountServer server;

        static Harness()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Folder, true);
            Environment.SetEnvironmentVariable("DRAVEFEN_DEVICES", Path.Combine(Folder, "devices.json"));
            // The fallback programs in stubs/bin hand each address to xdg-open, recorded here.
            string script = Path.Combine(Folder, "xdg-open");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" >> " + Opened + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", Folder + ":" + stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>The account service stand-in on the default mode's address.</summary>
        internal static void StartService()
        {
            if (server != null) return;
            string data = Path.Combine(Folder, "accounts.json");
            File.WriteAllText(data, @"{ ""accounts"": [
  { ""email"": ""solo@example.com"", ""password"": ""secret1"", ""teams"": [ { ""Name"": ""Workshop"", ""ID"": 11, ""UserAccountTypeID"": 1 } ] },
  { ""email"": ""multi@example.com"", ""password"": ""secret3"", ""teams"": [ { ""Name"": ""North"", ""ID"": 21, ""UserAccountTypeID"": 2 },
    { ""Name"": ""South"", ""ID"": 22, ""UserAccountTypeID"": 1 }, { ""Name"": ""West"", ""ID"": 23, ""UserAccountTypeID"": 2 } ] } ],
  ""serials"": { ""DF-1"": 1, ""DF-2"": 1, ""DF-3"": 1, ""DF-7"": 2 } }");
            server = new AccountServer("http://127.0.0.1:5077/", data);
            server.Start();
        }

        internal static void StopService()
        {
            server?.Dispose();
            server = null;
        }

        /// <summary>Writes the connected devices: serial, interface flag, password, TX power, fails writes.</summary>
        internal static void Devices(params string[] devices)
        {
            File.WriteAllText(Path.Combine(Folder, "devices.json"), "[" + string.Join(",", devices) + "]");
        }

        internal static string Device(string serial, bool isInterface = false, string password = "", int power = 120, bool failWrites = false)
        {
            return "{\"Serial\":\"" + serial + "\",\"Description\":\"Unit " + serial + "\",\"Interface\":" + isInterface.ToString().ToLower() + ",\"Password\":\"" + password
                + "\",\"FailWrites\":" + failWrites.ToString().ToLower() + ",\"Memory\":[" + power + "],\"Networks\":[\"Office\",\"Lab\"]}";
        }

        /// <summary>Opens the wizard and goes through the mode page to adapterPage, where the devices are checked.</summary>
        internal static Mainform OpenOnDevices(string radio)
        {
            StartService();
            Mainform form = Open();
            ChooseMode(form, radio);
            Assert.Equal("adapterPage", PageName(form));
            Pump(() => ((DeviceInfo[])Static("DetectedTypes")).All(d => d.Result != AppConstants.DeviceEntry.Ongoing));
            return form;
        }

        internal static string DevicesText()
        {
            return File.ReadAllText(Path.Combine(Folder, "devices.json"));
        }

        internal static Mainform Open(params string[] args)
        {
            foreach (string name in new[] { "Handles", "DetectedTypes", "ActionsTimer", "WarningMessages" })
            {
                SetStatic(name, null);
            }
            foreach (string name in new[] { "autoStart", "enableHelp", "isRunningProbe", "autoConnect", "isFinishing", "isScanEnabled" })
            {
                SetStatic(name, false);
            }
            SetStatic("ProfileFolder", Path.Combine(Folder, "profiles"));
            Mainform form = new Mainform(args);
            form.Show();
            Pump(() => Static("ActionsTimer") != null);
            return form;
        }

        internal static void Pump(Func<bool> until, int timeoutMs = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) throw new TimeoutException("condition not reached");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        internal static void Wait(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Pump(() => watch.ElapsedMilliseconds > ms);
        }

        internal static T Get<T>(Mainform form, string name)
        {
            return (T)typeof(Mainform).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        internal static object Static(string name)
        {
            return typeof(Mainform).GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        internal static void SetStatic(string name, object value)
        {
            typeof(Mainform).GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }

        internal static RadWizard Wizard(Mainform form)
        {
            return Get<RadWizard>(form, "wizard");
        }

        internal static string PageName(Mainform form)
        {
            WizardPage page = Wizard(form).SelectedPage;
            foreach (FieldInfo field in typeof(Mainform).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (ReferenceEquals(field.GetValue(form), page)) return field.Name;
            }
            return null;
        }

        internal static void Next(Mainform form)
        {
            Wizard(form).NextButton.PerformClick();
            Application.DoEvents();
        }

        internal static void Back(Mainform form)
        {
            Wizard(form).BackButton.PerformClick();
            Application.DoEvents();
        }

        /// <summary>From the welcome page, chooses a mode on modeSelectionPage by its radio and presses Next.</summary>
        internal static void ChooseMode(Mainform form, string radio)
        {
            Next(form);
            Get<RadRadioButton>(form, radio).CheckState = CheckState.Checked;
            Next(form);
        }

        /// <summary>
        /// Answers each Password dialog that opens with the next entry, as a user types it and
        /// presses OK; returns whether the dialog's error label showed after each answer.
        /// </summary>
        internal static List<bool> AnswerPasswords(params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            List<bool> refused = new List<bool>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Password dialog = Application.OpenForms.OfType<Password>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                if (queue.Count == 0) { timer.Stop(); return; }
                FieldInfo box = typeof(Password).GetField("textBox2", BindingFlags.Instance | BindingFlags.NonPublic);
                ((TextBox)box.GetValue(dialog)).Text = queue.Dequeue();
                ((Button)typeof(Password).GetField("radButton2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
                refused.Add(((Label)typeof(Password).GetField("label2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Visible);
            };
            timer.Start();
            return refused;
        }

        internal static void Close(Mainform form)
        {
            Pump(() => form.WorkerThread == null || !form.WorkerThread.IsAlive);
            form.Close();
            form.Dispose();
        }
    }
}
