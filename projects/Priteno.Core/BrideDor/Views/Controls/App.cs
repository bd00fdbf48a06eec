using System;
using System.Windows;

namespace BrideDor.Views.Controls
{
    /// <summary>
    /// The WPF application object for the add-ins, which run inside Word or Outlook where there is none: it holds the shared
    /// resources (PwaStyles.xaml) that the program's XAML names.
    /// </summary>
    public static class App
    {
        public static readonly Uri StylesUri = new Uri("pack://application:,,,/Priteno.Core;component/BrideDor/Views/PwaStyles.xaml");

        /// <summary>Makes the application object (kept until the process ends) if there is none, and merges the shared resources into it.</summary>
        public static void EnsureApp()
        {
            var app = Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            foreach (var dictionary in app.Resources.MergedDictionaries)
            {
                if (dictionary.Source == StylesUri)
                    return;
            }

            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = StylesUri });
        }
    }
}
