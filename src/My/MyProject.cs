/*
 * Lazily creates the application object and a default Form1 instance on first access, keeping one
 * of each per thread because the backing fields are thread-static.
 */
namespace bin2pal.My
{
    // Provides the application object and the default form instances.
    internal static class MyProject
    {
        [System.ThreadStatic]
        private static MyApplication m_Application;

        [System.ThreadStatic]
        private static MyForms m_Forms;

        internal static MyApplication Application
        {
            get
            {
                if (m_Application == null)
                {
                    m_Application = new MyApplication();
                }
                return m_Application;
            }
        }

        internal static MyForms Forms
        {
            get
            {
                if (m_Forms == null)
                {
                    m_Forms = new MyForms();
                }
                return m_Forms;
            }
        }

        internal sealed class MyForms
        {
            private Form1 m_Form1;

            /// <summary>
            /// A disposed or never-created form is replaced by a new one, so the getter never
            /// returns a disposed Form1.
            /// </summary>
            public Form1 Form1
            {
                get
                {
                    if (m_Form1 == null || m_Form1.IsDisposed)
                    {
                        m_Form1 = new Form1();
                    }
                    return m_Form1;
                }
                // Only null may be assigned, which disposes the current form so that the next read
                // creates a fresh one; assigning the same instance does nothing.
                set
                {
                    if (value == m_Form1)
                    {
                        return;
                    }
                    if (value != null)
                    {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    m_Form1.Dispose();
                    m_Form1 = null;
                }
            }
        }
    }
}
