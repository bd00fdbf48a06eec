namespace SyneDex
{
    using System;
    using System.Windows.Forms;

    using MelmeFen.ViewModels.Interfaces;
    using System.Threading;
    using System.Threading.Tasks;

    public class DummyProgress : IProgress
    {
        public void UpdateStatus(string status, int step, double percentage)
        {
        }

        public Task Execute(Func<Task> action, CancellationTokenSource cancel)
        {
            return action();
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
