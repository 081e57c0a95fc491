/*
 * Implements a modal overlay. A templated control shows its popup centered over the window's
 * top-level element while a semi-transparent Shader adorner dims that element. All instances share
 * one static stack, popupList, along with one root element and one adorner layer. Show pushes an
 * instance and opens it; Deque removes it and reopens the new top. Open requests made before the
 * control loads are cached and replayed in the Loaded handler, which also wires the window events
 * and creates the shade. Window activation, moves, resizes and minimizing then reopen, hide or
 * recenter the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace VisualVELRALIX.Views
{
    [TemplatePart(Name = "content", Type = typeof(Grid))]
    [TemplatePart(Name = "dialog", Type = typeof(Popup))]
    [TemplatePart(Name = "contentHost", Type = typeof(ContentPresenter))]
    public class ModalWindow : ContentControl
    {
        /// <summary>
        /// Changes to this dependency property go through OnOpenChanged. The CLR IsOpen property
        /// below reads and writes its own isOpen field instead of this property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(ModalWindow),
            new PropertyMetadata(false, OnOpenChanged));

        /// <summary>
        /// A new value is copied into hostedContent by OnHostedContentChanged and, once the
        /// template exists, into the contentHost presenter.
        /// </summary>
        public static readonly DependencyProperty HostedContentProperty =
            DependencyProperty.Register("HostedContent", typeof(Control), typeof(ModalWindow),
            new PropertyMetadata(null, OnHostedContentChanged));

        public Control HostedContent { get { return hostedContent; } set { hostedContent = value; } }

        /// <summary>
        /// Shared by every instance. It is set once, from the root element's adorner layer, by the
        /// first instance whose Loaded handler runs, and it holds the single Shader.
        /// </summary>
        static AdornerLayer myAdorner;

        public bool IsDesignMode
        {
            get { return System.ComponentModel.DesignerProperties.GetIsInDesignMode(this); }
        }

        /// <summary>
        /// Setting this opens or closes the popup at once, skipping the loaded check in
        /// OnOpenChanged. Show and Close use dialog and myAdorner, so this needs the template
        /// applied and Loaded to have run.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                isOpen = value;

                if (value)
                    Show();
                else
                    Close();
            }
        }

        private PopupAnimation _popupAnimation = PopupAnimation.Scroll;
        public PopupAnimation PopupAnimation
        {
            get { return _popupAnimation; }
            set { _popupAnimation = value; }
        }

        private Shader _shader = null;
        /// <summary>
        /// Created lazily over rootElement outside design mode. The Loaded handler reads it only
        /// after EnsureRootElement, so rootElement is already set when a Window ancestor exists.
        /// </summary>
        public Shader Shader
        {
            get
            {
                if ((_shader == null) && (!IsDesignMode))
                {
                    this._shader = new Shader(rootElement);
                }

                return _shader;
            }
            set
            {
                this._shader = value;
            }
        }

        /// <summary>
        /// Window position recorded at load and after each LocationChanged, used to compute how far
        /// the window moved.
        /// </summary>
        private double oldLeft = 0;

        private double oldTop = 0;

        /// <summary>
        /// Stack of shown windows whose last entry is the one on top. Deque and shell_Activated
        /// reopen that entry.
        /// </summary>
        static List<ModalWindow> popupList = new List<ModalWindow>();
        /// <summary>
        /// Located once by EnsureRootElement and shared by all instances, so every popup is placed
        /// and shaded against the same element.
        /// </summary>
        static FrameworkElement rootElement;

        static ModalWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ModalWindow), new FrameworkPropertyMetadata(typeof(ModalWindow)));
        }

        private Grid content;

        private ContentPresenter contentHost;

        private Popup dialog;

        private bool flagIsLoaded;

        private bool isOpen;

        /// <summary>
        /// Holds an open request that arrived before Loaded; the Loaded handler applies it.
        /// </summary>
        private bool isOpenCache;

        private Window shell;
        private Control hostedContent;

        /// <summary>
        /// Outside design mode, looks up the three named template parts, each of which may be
        /// absent. The Loaded and Unloaded hooks are attached only when the popup part exists, so
        /// without it open requests stay cached.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (IsDesignMode)
                return;

            dialog = GetTemplateChild("dialog") as Popup;
            content = GetTemplateChild("content") as Grid;
            contentHost = GetTemplateChild("contentHost") as ContentPresenter;

            if (dialog != null)
            {
                dialog.PopupAnimation = PopupAnimation;
                dialog.Closed += new EventHandler(dialog_Closed);
                this.Loaded += new RoutedEventHandler(ModalDialogHost_Loaded);
                this.Unloaded += new RoutedEventHandler(ModalDialogHost_Unloaded);
            }

            if (content != null)
            {
                // The Grid part takes the control's Background when the template is applied; later
                // Background changes are not copied.
                content.Background = Background;
            }

            if (contentHost != null && HostedContent != null)
            {
                contentHost.Content = HostedContent;
            }
        }

        static void OnHostedContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hostedContentModel = (ModalWindow)d;
            hostedContentModel.HostedContent = (Control)e.NewValue;
            // Once the template is applied, the presenter shows the new content at once.
            if (hostedContentModel.contentHost != null) hostedContentModel.contentHost.Content = e.NewValue;
        }

        /// <summary>
        /// Before Loaded, an open request is only cached and a close request is ignored. After
        /// Loaded, opening shows the window and closing removes it from the stack.
        /// </summary>
        static void OnOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hostedContentModel = (ModalWindow)d;
            if (hostedContentModel.IsDesignMode)
            {
                return;
            }

            bool open = (bool)e.NewValue;
            if (hostedContentModel.flagIsLoaded)
            {
                if (open)
                {
                    // Cleared on open and set on close. This lets this instance's activate and
                    // deactivate handlers skip the stack after an explicit close.
                    hostedContentModel.CerroRealmente = false;
                    hostedContentModel.Show();
                }
                else
                {
                    hostedContentModel.CerroRealmente = true;
                    // An explicit close also takes the window off the stack, so activating the host
                    // window does not reopen it.
                    hostedContentModel.Deque();
                }
            }
            else
            {
                if (open)
                {
                    hostedContentModel.isOpenCache = open;
                    // isOpen is kept false, so the getter reports closed until Loaded copies the
                    // cached request into IsOpen.
                    hostedContentModel.isOpen = !open;
                }
            }
        }

        /// <summary>
        /// Hides the popup and the shared shade but leaves the instance in popupList, unlike Deque.
        /// </summary>
        private void Close()
        {
            dialog.IsOpen = false;
            if (!IsDesignMode)
            {
                myAdorner.Visibility = Visibility.Hidden;
            }
        }

        protected static Visibility ConvertBoolToVisibility(bool value)
        {
            return (value) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Closes this window and removes it from the stack, then hides the shade if the stack is
        /// empty or reopens the new top otherwise. Example: with a stack of [A, B], B.Deque closes
        /// B, removes it and sets A.IsOpen to true, and A's Show finds A already listed and shows
        /// it again.
        /// </summary>
        protected void Deque()
        {
            this.IsOpen = false;
            popupList.Remove(this);
            int count = popupList.Count;
            if (count == 0)
            {//no hay ventanas activas
                myAdorner.Visibility = Visibility.Hidden;
            }
            else
            {//hay una o mas ventanas, por lo que la ultima ventana se vuelve visible
                ModalWindow popupCtrl = popupList[count - 1];
                popupCtrl.IsOpen = true;
            }
        }

        void dialog_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When a popup opens, every other listed window still flagged open is closed through
        /// IsOpen, so it stays in popupList and can be reopened later.
        /// </summary>
        void dialog_Opened(object sender, EventArgs e)
        {
            //loop through all popup controls and close the ones other than this one
            foreach(ModalWindow _popupCtrl in popupList)
            {
                if((_popupCtrl != this) && (_popupCtrl.IsOpen))
                {
                    _popupCtrl.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Walks up from this control through the logical parents to the element whose parent is a
        /// Window, which is this control when it is the window's content. It stays null if
        /// there is none, and is found only once for all instances.
        /// </summary>
        private void EnsureRootElement()
        {
            if (rootElement != null) return;

            //look for the topmost container and look for its parent to get to the root element
            rootElement = this;

            while (rootElement != null)
            {
                if (rootElement.Parent is Window)
                {//this is the parent window indeed
                    return;
                }
                rootElement = rootElement.Parent as FrameworkElement;
            }
        }

        /// <summary>
        /// Runs the deferred setup. Each instance subscribes once to its own window's events. The
        /// adorner layer and its Shader are created only by the first instance to load, and every
        /// instance shares them afterwards.
        /// </summary>
        private void ModalDialogHost_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsDesignMode)
                return;
            flagIsLoaded = true;
            dialog.Opened += new EventHandler(dialog_Opened);
            dialog.Closed += new EventHandler(dialog_Closed);
            
            EnsureRootElement();
            if (!IsDesignMode)
            {
                if (shell == null)
                {
                    // rootElement.Parent is the Window at which EnsureRootElement stopped.
                    shell = (Window)rootElement.Parent;
                    shell.LocationChanged += new EventHandler(Shell_LocationChanged);
                    shell.SizeChanged += new SizeChangedEventHandler(shell_SizeChanged);
                    shell.StateChanged += new EventHandler(shell_StateChanged);
                    shell.Deactivated += new EventHandler(shell_Deactivated);
                    shell.Activated += new EventHandler(shell_Activated);
                    
                    // Starting point for the movement delta computed in Shell_LocationChanged.
                    oldLeft = shell.Left;
                    oldTop = shell.Top;
                }

                if (myAdorner == null)
                {
                    myAdorner = AdornerLayer.GetAdornerLayer(rootElement);
                    myAdorner.Visibility = Visibility.Hidden;
                    myAdorner.Add(this.Shader);
                }
            }

            if (rootElement != null)
            {
                dialog.PlacementTarget = rootElement;
                dialog.Placement = PlacementMode.Relative;
            }

            // Replays the cached open request. When it is true, the IsOpen setter already calls
            // Show, so Show runs again below; the Contains check keeps the instance in popupList
            // only once.
            IsOpen = isOpenCache;
            if (IsOpen)
            {
                this.Show();
            }
        }

        private void ModalDialogHost_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Centers the popup over the root element. Example: a root of 800x600 and a popup child of
        /// 200x100 give offsets of 300 and 250. Math.Abs turns the negative offset from a child
        /// larger than the root into a positive one.
        /// </summary>
        private void Reposition()
        {
            EnsureRootElement();
            if (rootElement == null)
            {
                throw new Exception("ModalWindow was unable to locate the root element.");
            }

            var innerChild = (FrameworkElement)dialog.Child;
            double left = (rootElement.ActualWidth / 2) - (innerChild.ActualWidth / 2);
            double top = (rootElement.ActualHeight / 2) - (innerChild.ActualHeight / 2);

            dialog.HorizontalOffset = Math.Abs(left);
            dialog.VerticalOffset = Math.Abs(top);
        }

        /// <summary>
        /// Reopens the top of the stack when the window is activated, unless this instance was
        /// explicitly closed. Every loaded instance subscribes its own handler, so this runs once
        /// per instance.
        /// </summary>
        void shell_Activated(object sender, EventArgs e)
        {
            if (this.CerroRealmente) return;
            int count = popupList.Count;
            if (count > 0)
            {//hay una o mas ventanas, por lo que la ultima ventana se vuelve visible
                ModalWindow popupCtrl = popupList[count - 1];
                popupCtrl.IsOpen = true;
            }
        }

        void shell_Deactivated(object sender, EventArgs e)
        {
            if (this.CerroRealmente) return;
            int count = popupList.Count;
            if (count > 0)
            {
                ModalWindow popupCtrl = popupList[count - 1];
                popupCtrl.IsOpen = false;
            }
        }

        /// <summary>
        /// Offsets are the distance between the centered position and how far the window moved
        /// since the last event. Example: a centered left of 300 and a 20 px move give a
        /// HorizontalOffset of |20 - 300| = 280, after which the new position is stored.
        /// </summary>
        void Shell_LocationChanged(object sender, EventArgs e)
        {
            var window = (Window)sender;
            var innerChild = (FrameworkElement)dialog.Child;
            double left = (rootElement.ActualWidth / 2) - (innerChild.ActualWidth / 2);
            double top = (rootElement.ActualHeight / 2) - (innerChild.ActualHeight / 2);

            double deltaLeft = Math.Abs(oldLeft - window.Left);
            double deltaTop = Math.Abs(oldTop - window.Top);

            dialog.HorizontalOffset = Math.Abs(deltaLeft - left);
            dialog.VerticalOffset = Math.Abs(deltaTop - top);

            oldLeft = window.Left;
            oldTop = window.Top;
        }

        void shell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Reposition();
        }

        /// <summary>
        /// Minimizing closes only the popup and leaves IsOpen true, so restoring or maximizing
        /// reopens and recenters it.
        /// </summary>
        void shell_StateChanged(object sender, EventArgs e)
        {
            var window = (Window)sender;
            switch (window.WindowState)
            {
                case WindowState.Maximized:
                case WindowState.Normal:
                    if (IsOpen)
                    {
                        dialog.IsOpen = true;
                        Reposition();
                    }
                    break;

                case WindowState.Minimized:
                    if (IsOpen)
                    {
                        dialog.IsOpen = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Pushes this window onto the stack once, opens the popup, shows the shared shade and
        /// centers it. This needs Loaded to have run, because myAdorner and the root element come
        /// from there and Reposition throws without a root.
        /// </summary>
        private void Show()
        {
            if (!popupList.Contains(this))
            {
                popupList.Add(this);
            }

            dialog.IsOpen = true;
            myAdorner.Visibility = Visibility.Visible;
            Reposition();
        }
        /// <summary>
        /// Set when the IsOpen dependency property turns off and cleared when it turns on.
        /// </summary>
        bool CerroRealmente = false;
    }

    /// <summary>
    /// Adorner that paints one filled rectangle the size of the adorned element. By default it is
    /// black at half opacity with no border.
    /// </summary>
    public class Shader : Adorner
    {
        // Be sure to call the base class constructor.
        public Shader(UIElement adornedElement)
            : base(adornedElement)
        {
            this.Background = new SolidColorBrush(Colors.Black);
            Background.Opacity = 0.5;
            this.StrokeBorder = null;
        }

        public Shader(UIElement adornedElement, SolidColorBrush background, Pen strokeBorder)
            : this(adornedElement)
        {
            // Replaces the default brush and adds an optional border pen.
            this.Background = background;
            this.StrokeBorder = strokeBorder;
        }

        private SolidColorBrush Background
        {
            get;
            set;
        }

        private Pen StrokeBorder
        {
            get;
            set;
        }

        /// <summary>
        /// Casting AdornedElement to FrameworkElement means the shade needs a FrameworkElement
        /// target. The rectangle starts at the adorner's own origin.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            // Get the bounding rectangle of the adorned UIElement.
            var adornedElementRect = new Rect(
                    0, 
                    0,
                    ((FrameworkElement)(AdornedElement)).ActualWidth,
                    ((FrameworkElement)(AdornedElement)).ActualHeight);

            drawingContext.DrawRectangle(Background, this.StrokeBorder, adornedElementRect);
        }
    }
}
