// Stand-in for XamlAnimatedGif's AnimationBehavior (the package is not served here): SourceUri sets the Image's source, so
// a GIF shows its first frame; nothing animates, so GetAnimator gives null. An image that cannot be loaded leaves the Image
// blank: the library reports load failures through its Error event (which nothing here handles) and does not throw.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static readonly DependencyProperty SourceUriProperty =
            DependencyProperty.RegisterAttached("SourceUri", typeof(Uri), typeof(AnimationBehavior),
                new PropertyMetadata(null, (d, e) => ((Image)d).Source = e.NewValue is Uri uri ? Load(uri) : null));

        public static readonly DependencyProperty AutoStartProperty =
            DependencyProperty.RegisterAttached("AutoStart", typeof(bool), typeof(AnimationBehavior), new PropertyMetadata(true));

        public static void SetSourceUri(Image image, Uri value) => image.SetValue(SourceUriProperty, value);

        public static void SetAutoStart(DependencyObject obj, bool value) => obj.SetValue(AutoStartProperty, value);

        public static Animator GetAnimator(DependencyObject obj) => null;

        private static BitmapImage Load(Uri uri)
        {
            try
            {
                return new BitmapImage(uri);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public abstract class Animator
    {
        public abstract void Play();

        public abstract void Pause();
    }
}
