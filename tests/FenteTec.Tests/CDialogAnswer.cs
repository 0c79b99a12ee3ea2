using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FenteTec.Tests
{
    /// <summary>
    /// Answers the message boxes (and the modal dialogs of the given types) that the code under test
    /// shows on this thread, from a timer, and records their texts.
    /// </summary>
    internal sealed class CDialogAnswer : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 100 };
        internal readonly List<string> m_vMessage = new List<string>();
        internal Action<Form> m_OnDialog = null;

        internal CDialogAnswer(DialogResult result, params Type[] aDialogType)
        {
            m_timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    FieldInfo textField = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (form.Modal && (null != textField || aDialogType.Contains(form.GetType())))
                    {
                        m_vMessage.Add(null != textField ? (string)textField.GetValue(form) : form.Text);
                        if (null != m_OnDialog)
                        {
                            m_OnDialog(form);
                        }
                        form.DialogResult = result;
                    }
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
