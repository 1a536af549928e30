/*
 * Shared helpers for the UI tests. They open and close the main window with the static settings
 * reset, reach its private fields and methods through reflection, gather exceptions from worker
 * threads, and pump window messages while waiting. Parallel runs are turned off because every test
 * shares the static Settings and Signal state and a single message loop.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PojeClient.Tests
{
    /// <summary>
    /// テスト用の共通処理：Program と同じように Form_main を開き、その中の物を取り出す。
    /// </summary>
    static class TestUtil
    {
        public static Form_main openMainForm()
        {
            // Resets the static state that earlier tests may have changed, so every test starts
            // from the same settings.
            Signal.FormClosed = false;
            Settings.TOTALWAIT = 0;
            Settings.repeatAIBattles = false;
            Settings.ConnectionIP = "127.0.0.1";
            Form_main form = new Form_main();
            form.Show();
            // The GameManager is set only after the form has started, so messages are pumped until
            // it exists.
            pumpUntil(() => field<GameManager>(form, "fGameManager") != null, 10);
            return form;
        }

        public static void closeMainForm(Form_main form)
        {
            form.Close();
            form.Dispose();
            Signal.FormClosed = false;
        }

        public static T field<T>(object o, string name)
        {
            // Looks only on the object's runtime type. A wrong name makes GetField return null,
            // and the call then throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void call(object o, string name, params object[] args)
        {
            // Event handlers are called with null sender and null arguments, as in call(form,
            // "mm_Start_Click", null, null).
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        // 別スレッドの例外はテストの外に出さずに集める
        public static void catchInto(List<Exception> errors, System.Action body)
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                // Locked because several worker threads may add to the same list.
                lock (errors) errors.Add(e);
            }
        }

        public static void pumpUntil(Func<bool> done, int seconds)
        {
            // Fails with "timed out" once the deadline passes. Until then it polls every 10 ms and
            // processes window messages, so form timers and painting keep running while the test
            // waits.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(10);
                Application.DoEvents();
            }
        }
    }
}
