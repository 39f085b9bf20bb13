/*
 * Wraps an action on a target object together with a live enabled flag, CanExecute, and builds
 * toolbar buttons and menu items that follow that flag. Callers add ILiveObject inputs to
 * Dependencies and set EvaluateMethod and ExecuteMethod. Whenever the dependency dictionary
 * signals, each of its current values is hooked so that the value's own signal re-runs the
 * evaluator into CanExecute.State. Setting that state raises CanExecute's SignalUpdate, which each
 * viewer uses to refresh Enabled. A click calls Execute, which throws rather than run the action
 * while the flag is false.
 */
using System;

namespace LapDog.LiveObjects
{


    public class Command
    {
        private object target;
        /// <summary>
        /// The target object that this Command effects.
        /// </summary>
        public object Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// Created on the first read of Dependencies. That read also subscribes to the dictionary's
        /// own signal, so later changes to the dictionary re-link its values.
        /// </summary>
        private LiveDictionary<String, ILiveObject> dependencies;
        public LiveDictionary<String, ILiveObject> Dependencies
        {
            get
            {
                if (dependencies == null)
                {
                    dependencies = new LiveDictionary<string, ILiveObject>();
                    dependencies.SignalUpdate += new UpdateDelegate(dependencies_SignalUpdate);
                }
                return dependencies;
            }
        }

        private EvaluateDelegate evaluate;
        /// <summary>
        /// The Command event handler that controls whether
        /// the Command can execute or not.
        /// </summary>
        public EvaluateDelegate EvaluateMethod
        {
            set { evaluate = value; }
        }

        private ExecuteDelegate execute;
        /// <summary>
        /// The Command event handler that is called when
        /// the Command is executed.
        /// </summary>
        public ExecuteDelegate ExecuteMethod
        {
            set { execute = value; }
        }


        private LiveBoolean canExecute;
        public LiveBoolean CanExecute
        {
            get
            {
                if (canExecute == null)
                {
                    canExecute = new LiveBoolean(true);
                    // The flag is built once, starting at true. It is evaluated here only if an
                    // evaluator is set and at least one dependency exists, so a command with no
                    // dependencies, or one whose flag is read before they are added, stays true
                    // until a dependency signals.
                    if (evaluate != null && dependencies != null && dependencies.Count > 0)
                    {
                        canExecute.State = evaluate(dependencies);
                    }
                }
                return canExecute;
            }
        }

        private UpdateDelegate dependencyUpdateDelegate;
        /// <summary>
        /// This runs on every dictionary signal and revisits values that are already linked.
        /// Removing before adding keeps each value subscribed once, and reusing one cached delegate
        /// lets the removal match the earlier addition.
        /// </summary>
        private void dependencies_SignalUpdate(object sender, string message)
        {
            if (dependencyUpdateDelegate == null)
            {
                dependencyUpdateDelegate = new UpdateDelegate(dependency_SignalUpdate);
            }
            foreach (ILiveObject obj in dependencies.Values)
            {
                obj.SignalUpdate -= dependencyUpdateDelegate; // remove existing links
                obj.SignalUpdate += dependencyUpdateDelegate; // add new link
            }
        }

        /// <summary>
        /// CanExecute is read through its property, so the flag is created here if it does not
        /// exist yet. Assigning State raises its signal to the viewers.
        /// </summary>
        private void dependency_SignalUpdate(object sender, string message)
        {
            CanExecute.State = evaluate(dependencies);
        }

        public Command()
        {
            target = null;
        }

        public Command(Object target)
        {
            this.target = target;
        }

        /// <summary>
        /// Executes assigned command method.
        /// </summary>
        public void Execute()
        {
            // The flag is read through Live's implicit conversion to its state.
            if (!CanExecute)
            {
                throw(new Exception("Command.CanExecute returned false."));
            }
            execute(target);
        }

        #region Inner Class ToolStripButtonViewer

        /// <summary>
        /// A toolbar button whose Enabled follows the command's CanExecute. Reading CanExecute in
        /// the constructor creates the flag, and evaluates it for the first time, if it did not
        /// exist yet.
        /// </summary>
        public class ToolStripButtonViewer : System.Windows.Forms.ToolStripButton
        {
            private Command target;

            internal ToolStripButtonViewer(Command target, string label, System.Drawing.Image image) : base(label, image)
            {
                this.target = target;

                AutoToolTip = false;
                target.CanExecute.SignalUpdate += new UpdateDelegate(CanExecute_SignalUpdate);
                Click += new EventHandler(ToolStripButtonViewer_Click);
                Enabled = target.CanExecute;
            }

            private void CanExecute_SignalUpdate(object sender, string message)
            {
                Enabled = target.CanExecute;
            }
            private void ToolStripButtonViewer_Click(object sender, EventArgs e)
            {
                target.Execute();
            }

        }
        #endregion

        #region Inner Class ToolStripMenuItemViewer
        public class ToolStripMenuItemViewer : System.Windows.Forms.ToolStripMenuItem
        {
            private Command target;

            private bool evaluateOnPaint = false;
            public bool EvaluateOnPaint
            {
                get { return evaluateOnPaint; }
                set { evaluateOnPaint = value; }
            }

            /// <summary>
            /// Unlike the toolbar button, this item can also re-evaluate on paint, and it uses the
            /// system menu font.
            /// </summary>
            internal ToolStripMenuItemViewer(Command target, string label, System.Drawing.Image image)
                : base(label, image)
            {
                this.target = target;

                target.CanExecute.SignalUpdate += new UpdateDelegate(CanExecute_SignalUpdate);
                Click += new EventHandler(ToolStripMenuItemViewer_Click);
                Paint += new System.Windows.Forms.PaintEventHandler(ToolStripMenuItemViewer_Paint);
                Enabled = target.CanExecute;
                Font = System.Drawing.SystemFonts.MenuFont;
            }

            /// <summary>
            /// Runs the evaluator directly on the raw dependencies field. Setting State first
            /// raises the flag's signal, which already updates Enabled through
            /// CanExecute_SignalUpdate; the following line then sets Enabled again from the same
            /// state.
            /// </summary>
            void ToolStripMenuItemViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
            {
                if (EvaluateOnPaint)
                {
                    target.CanExecute.State = target.evaluate(target.dependencies);
                    Enabled = target.CanExecute.State;
                }
            }

            void ToolStripMenuItemViewer_Click(object sender, EventArgs e)
            {
                target.Execute();
            }
            void CanExecute_SignalUpdate(object sender, string message)
            {
                Enabled = target.CanExecute;
            }

        }
        #endregion

        /// <summary>
        /// Each call makes a new viewer that stays subscribed to CanExecute, so several controls
        /// can show the same command.
        /// </summary>
        public ToolStripButtonViewer ViewAsToolStripButton(String label, System.Drawing.Image image)
        {
            return new ToolStripButtonViewer(this, label, image);
        }

        public ToolStripMenuItemViewer ViewAsToolStripMenuItem(String label, System.Drawing.Image image)
        {
            return new ToolStripMenuItemViewer(this, label, image);
        }


    }
}
