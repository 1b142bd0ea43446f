using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace _680xAssembler.Tests
{
    /// <summary>
    /// The main window as Program.Main creates it, with reflection access to the handlers and
    /// fields that its menus use.
    /// </summary>
    class MainWindow
    {
        public frmMain Form;
        private static System.EventHandler pendingAnswers;

        public MainWindow()
        {
            // Unhooks answers left pending by an earlier test, which would otherwise answer this
            // test's dialogs.
            Application.Idle -= pendingAnswers;
            // These statics outlive a window, so each test resets them before building one.
            frmMain.openFiles.Clear();
            frmMain.stopBuild = false;
            Form = new frmMain();
            Program._mainForm = Form;
            Form.Show();
        }

        public object Call(string method, params object[] args)
        {
            return CallOn(Form, method, args);
        }

        /* a private method of any object, by name */
        public static object CallOn(object target, string method, params object[] args)
        {
            // DeclaredOnly limits each lookup to one type, and a base class's private methods are
            // only found on that type, hence the walk.
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info.Invoke(target, args);
            }
            throw new System.MissingMethodException(method);
        }

        /* a menu handler, called with its menu item as the sender */
        public void Click(string handler, string menuItem)
        {
            Call(handler, Get<object>(menuItem), System.EventArgs.Empty);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);
        }

        /* answers, in turn, each modal dialog that the program shows next */
        public static void Answer(params System.Action<Form>[] answers)
        {
            Queue<System.Action<Form>> queue = new Queue<System.Action<Form>>(answers);
            Form answered = null;
            System.EventHandler idle = null;
            idle = delegate
            {
                // An answered dialog can still be open on the next Idle; skipping it gives each
                // dialog one answer.
                foreach (Form form in Application.OpenForms)
                    if (form.Modal && form.Visible && form != answered)
                    {
                        answered = form;
                        // Unhooked before the last answer runs: that answer may open a modal loop
                        // that raises Idle, and dequeuing from the empty queue would throw.
                        if (queue.Count == 1)
                            Application.Idle -= idle;
                        queue.Dequeue()(form);
                        return;
                    }
            };
            Application.Idle += idle;
            // Kept so the next MainWindow can unhook it if fewer dialogs came than answers.
            pendingAnswers = idle;
        }

        /* clicks the dialog's button that shows text */
        public static void Press(Form dialog, string text)
        {
            foreach (Control control in dialog.Controls)
                if (control is Button && control.Text == text)
                    ((Button)control).PerformClick();
        }

        /* types path into a file dialog and accepts it with the button that shows text; another
           dialog in its place is closed, so that a test whose dialogs come out of step fails */
        public static void ChooseFile(Form dialog, string path, string button)
        {
            bool isFileDialog = false;
            // Only a plain ComboBox in DropDown style marks a file dialog; the exact type match
            // leaves subclasses out.
            foreach (Control control in dialog.Controls)
                if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                {
                    control.Text = path;
                    isFileDialog = true;
                }
            if (isFileDialog)
                Press(dialog, button);
            else
                dialog.Close();
        }

        public DragableTabControl EditTabs
        {
            get { return Get<DragableTabControl>("tabControlEditBoxes"); }
        }

        public TreeView Tree
        {
            get { return Get<TreeView>("treeViewProject"); }
        }

        public string OutputText
        {
            get { return Get<RichTextBox>("outputWindow").Text; }
        }

        public void OpenFile(string file)
        {
            Call("AddFileToWorkspace", file, false);
        }

        public void OpenProject(string makeFile)
        {
            Call("OpenProject", makeFile);
        }

        public XtraTabPage Tab(string text)
        {
            foreach (XtraTabPage page in EditTabs.TabPages)
                if (page.Text == text)
                    return page;
            return null;
        }
    }
}
