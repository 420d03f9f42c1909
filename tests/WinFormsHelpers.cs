// Shared helpers for WinForms tests: run a body on the one STA thread that all tests share, close
// every modal window (message box, dialog) it opens and record what that window said, and reach
// private members.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>All WinForms tests join this collection so they never run in parallel.</summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection { }

    /// <summary>A modal window closed by <see cref="WinForms.Run"/>.</summary>
    public class Modal
    {
        public string Caption, Text;   // Text is the message of a message box, else the labels' text
        public Form Form;              // the managed form (Mono), so an answer can fill it in first
        public override string ToString() => Caption + ": " + Text;
    }

    public static class WinForms
    {
        static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Runs body on the UI thread (invariant culture) and waits for it. Every modal window that
        /// opens meanwhile is recorded and closed with answer(modal) (default Cancel; on Windows, a
        /// native YesNo box needs Yes or No). Returns the windows in order; rethrows the body's
        /// exception; fails instead of hanging after timeoutSeconds.
        /// </summary>
        public static List<Modal> Run(Action body, Func<Modal, DialogResult> answer = null, int timeoutSeconds = 60)
        {
            answer = answer ?? (m => DialogResult.Cancel);
            var seen = new List<Modal>();
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            Action work = () =>
            {
                var handled = new HashSet<object>();
                // A WinForms timer ticks inside any modal loop on this thread, so it sees each dialog.
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        try { CloseModals(handled, seen, answer); }
                        catch (Exception ex) { error = error ?? ExceptionDispatchInfo.Capture(ex); }
                    };
                    timer.Start();
                    try { body(); }
                    catch (Exception ex) { error = error ?? ExceptionDispatchInfo.Capture(ex); }
                    timer.Stop();
                }
                done.Set();
            };
            using (FinalizerGate.Hold())
            {
                Thread thread;
                lock (Bodies)
                {
                    if (uiThread == null) uiThread = StartUiThread();
                    thread = uiThread;
                    Bodies.Add(work);
                }
                if (!done.Wait(TimeSpan.FromSeconds(timeoutSeconds)))
                {
                    // The stuck thread is given up; the next body gets a new UI thread.
                    lock (Bodies) if (uiThread == thread) uiThread = null;
                    try { thread.Abort(); } catch (PlatformNotSupportedException) { }
                    throw new TimeoutException("UI body still running after " + timeoutSeconds + " s; modals seen: " + string.Join(" | ", seen));
                }
            }
            error?.Throw();
            return seen;
        }

        // Every body runs on one STA thread that lives for the whole test run, so the windows that a
        // test leaves open (frmMain, its map control) belong to a live thread, not to one that has
        // ended, while the next test drives Mono's X11 driver.
        static readonly BlockingCollection<Action> Bodies = new BlockingCollection<Action>();
        static Thread uiThread;

        static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                // Mono parks a timer started on a thread that has no message queue yet, and the
                // next thread to activate any window takes it (e.g. ZenlaTo's splash thread,
                // whose end then stops it). DoEvents makes this thread's queue first.
                Application.DoEvents();
                foreach (var work in Bodies.GetConsumingEnumerable()) work();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Fonts, image attributes and cursors that nobody disposes are freed by Mono on the finalizer
        /// thread, and libgdiplus frees a font's fontconfig and pango data without a lock: done while
        /// the UI thread draws, that corrupted the heap and crashed the test host now and then. While
        /// a body runs, the finalizer thread is held in the finalizer of a gate; what dies meanwhile
        /// is finalized after the body, when no window draws.
        /// </summary>
        sealed class FinalizerGate : IDisposable
        {
            readonly ManualResetEventSlim entered = new ManualResetEventSlim(), released = new ManualResetEventSlim();

            sealed class Holder
            {
                readonly FinalizerGate gate;
                public Holder(FinalizerGate gate) { this.gate = gate; }
                ~Holder() { gate.entered.Set(); gate.released.Wait(); }
            }

            public static FinalizerGate Hold()
            {
                var gate = new FinalizerGate();
                DropHolder(gate);
                // Finalizers of what died before this body run first, then the holder's waits.
                var end = DateTime.Now.AddSeconds(10);
                do GC.Collect(); while (!gate.entered.Wait(50) && DateTime.Now < end);
                return gate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void DropHolder(FinalizerGate gate) => new Holder(gate);

            public void Dispose() => released.Set();
        }

        static void CloseModals(HashSet<object> handled, List<Modal> seen, Func<Modal, DialogResult> answer)
        {
            // Mono draws message boxes and file dialogs as managed forms.
            foreach (Form f in OpenForms())
            {
                if (!f.Modal || !f.Visible || !handled.Add(f)) continue;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string
                           ?? string.Join("\n", AllControls(f).OfType<Label>().Select(l => l.Text));
                var m = new Modal { Caption = f.Text, Text = text, Form = f };
                seen.Add(m);
                f.DialogResult = answer(m);
            }
            if (OnMono) return;
            // .NET Framework: message boxes and common dialogs are native "#32770" windows.
            EnumThreadWindows(GetCurrentThreadId(), (hwnd, _) =>
            {
                var cls = new StringBuilder(64);
                GetClassName(hwnd, cls, cls.Capacity);
                if (cls.ToString() != "#32770" || !IsWindowVisible(hwnd) || !handled.Add(hwnd)) return true;
                var caption = new StringBuilder(512);
                GetWindowText(hwnd, caption, caption.Capacity);
                var text = new StringBuilder(4096);
                GetDlgItemText(hwnd, 0xFFFF, text, text.Capacity);   // the message box's static text
                var m = new Modal { Caption = caption.ToString(), Text = text.ToString() };
                seen.Add(m);
                PostMessage(hwnd, 0x0111 /* WM_COMMAND */, (IntPtr)(int)answer(m), IntPtr.Zero); // DialogResult values are the button ids
                return true;
            }, IntPtr.Zero);
        }

        /// <summary>The open forms of every thread; Mono adds and removes them under this lock.</summary>
        public static List<Form> OpenForms()
        {
            lock (Application.OpenForms) return Application.OpenForms.Cast<Form>().ToList();
        }

        public static IEnumerable<Control> AllControls(Control root) =>
            root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>A private field (e.g. a designer control) by name.</summary>
        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>Calls a private or protected instance method; unwraps its exception.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var mi = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (mi == null) continue;
                try { return mi.Invoke(o, args); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        delegate bool EnumProc(IntPtr hwnd, IntPtr lParam);
        [DllImport("user32.dll")] static extern bool EnumThreadWindows(uint threadId, EnumProc proc, IntPtr lParam);
        [DllImport("kernel32.dll")] static extern uint GetCurrentThreadId();
        [DllImport("user32.dll", CharSet = CharSet.Unicode)] static extern int GetClassName(IntPtr hwnd, StringBuilder s, int n);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)] static extern int GetWindowText(IntPtr hwnd, StringBuilder s, int n);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)] static extern uint GetDlgItemText(IntPtr hwnd, int id, StringBuilder s, int n);
        [DllImport("user32.dll")] static extern bool IsWindowVisible(IntPtr hwnd);
        [DllImport("user32.dll")] static extern bool PostMessage(IntPtr hwnd, uint msg, IntPtr w, IntPtr l);
    }
}
