namespace SyneDex
{
    using System;
    using System.Windows.Forms;

    using MelmeFen.ViewModels.Interfaces;
    using System.Threading;

    public class DummyProgress : IProgress
    {
        public void UpdateStatus(string status, int step, double percentage)
        {
        }

        public void Execute(Action action, CancellationTokenSource cancel)
        {
            action();
        }

        public void Show()
        {
        }

        public DialogResult AskQuestion(string s)
        {
            return DialogResult.OK;
        }

        public void Hide()
        {
        }
    }
}
