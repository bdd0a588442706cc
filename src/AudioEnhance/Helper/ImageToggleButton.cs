/*
 * A toggle button that carries extra properties for its template: background content for the
 * normal, hover, checked and checked-pressed states, plus an icon and its size. The class holds no
 * logic of its own. Each property is a dependency property, so a style can set it and bind to it.
 * The static constructor points the default style key at this type, so WPF looks up a style keyed
 * by ImageToggleButton instead of using the ToggleButton look.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace AudioEnhance.Helper
{
    public class ImageToggleButton : ToggleButton
    {
        public static readonly DependencyProperty NormalBGProperty =
        DependencyProperty.Register("NormalBG", typeof(object), typeof(ImageToggleButton), new PropertyMetadata(null));

        /// <summary>
        /// HoverBG is typed Brush, while the other backgrounds accept any object; its getter casts
        /// to match.
        /// </summary>
        public static readonly DependencyProperty HoverBGProperty =
            DependencyProperty.Register("HoverBG", typeof(Brush), typeof(ImageToggleButton), new PropertyMetadata(null));

        public static readonly DependencyProperty CheckedBGProperty =
            DependencyProperty.Register("CheckedBG", typeof(object), typeof(ImageToggleButton), new PropertyMetadata(null));

        public static readonly DependencyProperty CheckedPressBGProperty =
            DependencyProperty.Register("CheckedPressBG", typeof(object), typeof(ImageToggleButton), new PropertyMetadata(null));


        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(ImageToggleButton), new PropertyMetadata(null));


        /// <summary>
        /// Defaults to NaN rather than 0. If the template binds it to Width or Height, NaN lets WPF
        /// size the icon automatically.
        /// </summary>
        public static readonly DependencyProperty IconSizeProperty =
            DependencyProperty.Register("IconSize", typeof(double), typeof(ImageToggleButton), new PropertyMetadata(double.NaN));

        static ImageToggleButton()
        {
            // Without this override the control would take ToggleButton's default style, and these
            // properties would have no template to show them.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton)
                , new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
        }

        public object NormalBG
        {
            get { return this.GetValue(ImageToggleButton.NormalBGProperty); }
            set { this.SetValue(ImageToggleButton.NormalBGProperty, value); }
        }

        public Brush HoverBG
        {
            get { return (Brush)this.GetValue(ImageToggleButton.HoverBGProperty); }
            set { this.SetValue(ImageToggleButton.HoverBGProperty, value); }
        }

        public object CheckedBG
        {
            get { return this.GetValue(ImageToggleButton.CheckedBGProperty); }
            set { this.SetValue(ImageToggleButton.CheckedBGProperty, value); }
        }

        public object CheckedPressBG
        {
            get { return this.GetValue(ImageToggleButton.CheckedPressBGProperty); }
            set { this.SetValue(ImageToggleButton.CheckedPressBGProperty, value); }
        }

        public object Icon
        {
            get { return this.GetValue(ImageToggleButton.IconProperty); }
            set { this.SetValue(ImageToggleButton.IconProperty, value); }
        }

        public double IconSize
        {
            get { return (double)this.GetValue(ImageToggleButton.IconSizeProperty); }
            set { this.SetValue(ImageToggleButton.IconSizeProperty, value); }
        }
    }
}
