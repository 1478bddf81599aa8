using System;
using System.Reflection;
using System.Windows.Forms;

namespace Obrilia.Tests
{
    /// <summary>
    /// Reaches the controls inside a form or plugin, to use them as a user would
    /// </summary>
    internal static class Peek
    {
        internal static T Get<T>(object owner, string field)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null) return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        /// <summary>
        /// Clicks a button or menu item; a disabled one does nothing, as for a user
        /// </summary>
        internal static void Click(object owner, string field)
        {
            object control = Get<object>(owner, field);
            if (control is Button) ((Button)control).PerformClick();
            else ((ToolStripItem)control).PerformClick();
            Application.DoEvents();
        }

        internal static void Invoke(object owner, string method, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                {
                    info.Invoke(owner, args);
                    return;
                }
            }
            throw new MissingMethodException(owner.GetType().Name, method);
        }
    }
}
