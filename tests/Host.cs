using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenleNix;

// The control, its theme and the Skype stand-in are one per process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelsatiaSkypeControl.Tests
{
    /// <summary>
    /// Hosts the control in a form, as a program does, against the Skype stand-in's data.
    /// </summary>
    public abstract class Host : IDisposable
    {
        /// <summary>
        /// Computed at run time so the first two history calls always fall on the current day and
        /// the one before it, while the third keeps a fixed past date.
        /// </summary>
        protected static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
        protected static readonly string Yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

        /// <summary>Four friends (bob has no full name), one user who is not, calls of both kinds.</summary>
        protected static readonly string Data = "status|ONLINE\n"
            + "user|alice|Alice Smith||us United States|ONLINE|3\n"
            + "user|bob||||AWAY|3\n"
            + "user|carol|Carol Jones|Carol|gb United Kingdom|DND|3\n"
            + "user|dave|David Brown||de Germany|OFFLINE|3\n"
            + "user|bert|Bert|||ONLINE|0\n"
            + "call|alice|" + Today + " 09:30|125|OUTGOING_P2P|FINISHED\n"
            + "call|+15551234567|" + Yesterday + " 18:05|61|OUTGOING_PSTN|FINISHED\n"
            + "call|carol|2020-01-01 08:00|0|INCOMING_P2P|MISSED\n";

        protected ZenleNix.MelsatiaSkypeControl Control;
        protected Form HostForm;
        protected readonly StringWriter SkypeOutput = new StringWriter();

        protected void Start(string SkypeData = null)
        {
            string DataFile = Path.GetTempFileName();
            File.WriteAllText(DataFile, SkypeData ?? Data);
            Environment.SetEnvironmentVariable("SKYPE_STUB_DATA", DataFile);
            Console.SetOut(SkypeOutput);
            HostForm = new Form();
            HostForm.ClientSize = new System.Drawing.Size(776, 425);
            Control = new ZenleNix.MelsatiaSkypeControl();
            Control.Dock = DockStyle.Fill;
            HostForm.Controls.Add(Control);
            HostForm.Show();
            // The add-contact button becoming enabled is taken as the sign that the control has
            // attached and loaded its lists.
            WaitFor(() => Find<Button>("btnAddUser").Enabled);
        }

        public void Dispose()
        {
            if (HostForm != null)
                HostForm.Dispose();
        }

        protected static void WaitFor(Func<bool> Condition, [System.Runtime.CompilerServices.CallerLineNumber] int Line = 0)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            while (!Condition())
            {
                // Fails after ten seconds, naming the caller's line, which CallerLineNumber fills
                // in.
                Assert.True(Watch.ElapsedMilliseconds < 10000, "timed out waiting at line " + Line);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Lets the worker finish what it was asked, then pumps its changes in.</summary>
        protected static void Settle()
        {
            // About 300 ms in all: 30 rounds of pumping messages and sleeping 10 ms.
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected T Find<T>(string Name) where T : System.Windows.Forms.Control
        {
            // Searches the control's children at any depth and takes the first match; a missing
            // name throws rather than returning null.
            return (T)Control.Controls.Find(Name, true)[0];
        }

        protected T Field<T>(string Name)
        {
            return (T)typeof(ZenleNix.MelsatiaSkypeControl).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Control);
        }

        protected void Call(string Method, params object[] Args)
        {
            typeof(ZenleNix.MelsatiaSkypeControl).GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Control, Args);
        }

        protected ListBox Users { get { return Find<ListBox>("lbUsers"); } }
        protected ListBox CallList { get { return Find<ListBox>("lbCallList"); } }
        protected StatusBar Status { get { return Find<StatusBar>("statusBar1"); } }

        protected string[] Names(ListBox List)
        {
            string[] Result = new string[List.Items.Count];
            for (int i = 0; i < Result.Length; i++)
                Result[i] = List.Items[i].ToString();
            return Result;
        }

        protected string Partner(int Index)
        {
            object Item = CallList.Items[Index];
            return (string)Item.GetType().GetProperty("PartnerHandle").GetValue(Item);
        }

        protected void Select(params int[] Indices)
        {
            Users.ClearSelected();
            foreach (int Index in Indices)
                Users.SetSelected(Index, true);
            // The control is told explicitly to read the selection after it has been set from
            // code.
            Control.UpdateSelectedItems();
        }

        protected void Click(string Button)
        {
            Find<Button>(Button).PerformClick();
            Settle();
        }

        /// <summary>
        /// Does Act and answers each modal dialog it opens with what Reply returns for it.
        /// Returns the dialogs' captions, in order.
        /// </summary>
        protected static string Answer(Func<Form, DialogResult> Reply, Action Act)
        {
            System.Collections.ArrayList Answered = new System.Collections.ArrayList();
            string Captions = "";
            using (System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer())
            {
                Timer.Interval = 100;
                // The timer runs on the UI thread, so it still ticks while Act is blocked inside a
                // modal dialog's message loop.
                Timer.Tick += delegate
                {
                    foreach (Form Open in Application.OpenForms)
                        if (Open.Modal && Open.Visible && !Answered.Contains(Open))
                        {
                            Answered.Add(Open);
                            Captions += (Captions.Length > 0 ? ";" : "") + Open.Text;
                            // Setting DialogResult on a modal form closes it; one dialog is
                            // answered per tick, so a chain of prompts is answered about 100 ms
                            // apart.
                            Open.DialogResult = Reply(Open);
                            return;
                        }
                };
                Timer.Start();
                Act();
            }
            Settle();
            return Captions;
        }
    }
}
