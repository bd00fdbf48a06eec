/*
 * A text-less teaching tip that is opened and closed by setting IsOpen, and NoTextTipManager
 * creates one for each click.
 */
using System;
using System.Windows;
using System.Windows.Input;
using PRITENO.UI;

// ReSharper disable once CheckNamespace
namespace ZallaFen.Widget;

public partial class NoTextTip: TeachingTip
{
    public NoTextTip()
    {
        InitializeComponent();
    }

    public void ShowAt(FrameworkElement target)
    {
        if (target == null)
        {
            throw new ArgumentNullException(nameof(target));
        }
    }
        
    private void OnTargetMouseLeave(object sender, MouseEventArgs e)
    {
        // Detaches itself before closing, so this handler runs once for each subscription.
        Target.MouseLeave -= OnTargetMouseLeave;
        IsOpen = false;
    }
}
