// Stand-in for Windows UI Automation (UIAutomationClient): Mono has none, so this assembly answers
// over the Windows Forms windows of this process. This file runs the work on the thread that owns
// the control (UI Automation is called from background tasks; Windows Forms must not be).
namespace System.Windows.Automation
{
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;

    internal static class UiThread
    {
        /// <summary>Runs work on the thread of owner (or of the nearest control with a window, or of any open form).</summary>
        internal static T Run<T>(Control owner, Func<T> work)
        {
            var c = owner;
            while (c != null && !c.IsHandleCreated)
            {
                c = c.Parent;
            }
            if (c == null)
            {
                c = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed);
            }
            if (c != null && c.InvokeRequired)
            {
                try
                {
                    return (T)c.Invoke(work);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    // Mono wraps what the work threw; hand on the original as .NET does.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            return work();
        }

        internal static void Run(Control owner, Action work)
        {
            Run<object>(owner, () =>
            {
                work();
                return null;
            });
        }
    }
}
