/*
 * Hosts content in a template border that the user can drag to move and can resize by its edges.
 * Pressing directly on the content captures the mouse, and each move adds the pointer's change to
 * a TranslateTransform and to BordeTrasladarX/Y. Pressing within 10 pixels of the border's left,
 * right, top or bottom edge captures the mouse on the border, and each move then changes Width or
 * Height, never below 100. Both gestures raise BordeComenzoMovimiento on press and
 * BordeFinalizoMovimiento on release. They share Centro, the last pointer position, which each
 * press sets and each move advances. The template parts are wired in OnApplyTemplate, which the
 * constructor asks to run at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeNix.WPFControles
{
    public class BordeRedimensionable : ContentControl
    {
        #region Propiedades y Eventos
        public static readonly DependencyProperty BordeTrasladarXProperty =
        DependencyProperty.Register("BordeTrasladarX", typeof(double), typeof(BordeRedimensionable));
        /// <summary>
        /// Mirrors the horizontal offset of the drag transform. During a drag the transform is
        /// moved first, so when this property is raised by the same amount the two values already
        /// match and the transform is not moved twice. A value set from outside that differs moves
        /// the transform to it.
        /// </summary>
        public double BordeTrasladarX
        {
            get
            {
                return (double)this.GetValue(BordeTrasladarXProperty);
            }
            set
            {
                this.SetValue(BordeTrasladarXProperty, value);

                if (value != trasladar.X)
                    trasladar.X = value;
            }
        }

                public static readonly DependencyProperty BordeTrasladarYProperty =
        DependencyProperty.Register("BordeTrasladarY", typeof(double), typeof(BordeRedimensionable));
        /// <summary>
        /// Same as BordeTrasladarX, for the vertical offset.
        /// </summary>
        public double BordeTrasladarY
        {
            get
            {
                return (double)this.GetValue(BordeTrasladarYProperty);
            }
            set
            {
                this.SetValue(BordeTrasladarYProperty, value);

                if (value != trasladar.Y)
                    trasladar.Y = value;
            }
        }

        public event BordeComenzoMovimientoDelegate BordeComenzoMovimiento;

        public event BordeFinalizoMovimientoDelegate BordeFinalizoMovimiento;
        #endregion

        #region Atributos
        private Point Inicio;
        /// <summary>
        /// Pointer position at the last press or move; edge resizes measure it against the border,
        /// content drags against this control.
        /// </summary>
        private Point Centro = new Point(0, 0);
        /// <summary>
        /// The template's named TranslateTransform that content drags move.
        /// </summary>
        private TranslateTransform trasladar;
        private Storyboard AnimacionAparece;
        private Storyboard AnimacionDesaparece;
        /// <summary>
        /// Which edge the current or last pointer position falls in; Ninguna means no resize
        /// happens.
        /// </summary>
        private E_PosicionMouseTamano PosicionMouseTamano = E_PosicionMouseTamano.Ninguna;

        #endregion

        private Border BordeAnimadoInt;
        /// <summary>
        /// The content when it is a UIElement; its preview events start and run a drag.
        /// </summary>
        private UIElement ControlInt;

        static BordeRedimensionable()
        {
            // Modify the value of the DefaultStyleKeyProperty to 
            // explicitly tell the framework to retrieve the
            // control's style from themes\generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BordeRedimensionable),
                new FrameworkPropertyMetadata(typeof(BordeRedimensionable)));
        }

        public BordeRedimensionable()
        {
            // Requests the template during construction rather than waiting for the first layout
            // pass.
            this.ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ControlTemplate Plantilla = this.Template;

            this.AnimacionAparece = (Storyboard)Plantilla.Resources["BordeMouseEnter"];
            this.AnimacionDesaparece = (Storyboard)Plantilla.Resources["BordeMouseLeave"];

            // The template must hold a Border named BR_Border whose Child is a ContentPresenter;
            // both casts here depend on it.
            this.BordeAnimadoInt = (Border)(Plantilla.FindName("BR_Border", this));

            this.BordeAnimadoInt.MouseLeftButtonDown +=
                new System.Windows.Input.MouseButtonEventHandler(BordeAnimadoInt_MouseLeftButtonDown);
            this.BordeAnimadoInt.MouseLeftButtonUp +=
                new System.Windows.Input.MouseButtonEventHandler(BordeAnimadoInt_MouseLeftButtonUp);
            this.BordeAnimadoInt.MouseMove +=
                new System.Windows.Input.MouseEventHandler(BordeAnimadoInt_MouseMove);
            this.BordeAnimadoInt.MouseLeave +=
                new System.Windows.Input.MouseEventHandler(BordeAnimadoInt_MouseLeave);

            ContentPresenter TempCP = (ContentPresenter)this.BordeAnimadoInt.Child;
            // Only content that is itself a UIElement can be dragged. Preview events tunnel down
            // from the root, so these handlers run before any handler inside the content, and the
            // content cannot swallow the press first.
            if (TempCP.Content is UIElement)
            {
                this.ControlInt = (UIElement)TempCP.Content;
                this.ControlInt.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ControlInt_MouseLeftButtonDown);
                this.ControlInt.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ControlInt_MouseLeftButtonUp);
                this.ControlInt.PreviewMouseMove += new MouseEventHandler(ControlInt_MouseMove);
                this.ControlInt.MouseEnter += new MouseEventHandler(ControlInt_MouseEnter);
            }


            // Looked up through the border's name scope; content drags move this transform.
            this.trasladar = (TranslateTransform)this.BordeAnimadoInt.FindName("BordeRedimensionableTranslate");

        }

        private void AvisarComenzoMovimiento()
        {
            if (BordeComenzoMovimiento != null)
                BordeComenzoMovimiento(this);
        }

        private void AvisarFinalizoMovimiento()
        {
            if (BordeFinalizoMovimiento != null)
                BordeFinalizoMovimiento(this);
        }

        private void BordeAnimadoInt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // OverrideCursor applies to the whole application, so it has to be cleared when the
            // pointer leaves, or the resize cursor stays everywhere; null gives each control its own.
            if (Mouse.OverrideCursor != null)
                Mouse.OverrideCursor = null;
        }

        private void BordeAnimadoInt_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point Mover = e.GetPosition(BordeAnimadoInt);

            // Hover branch: with nothing captured and the pointer off the content, only the edge
            // and the cursor are updated.
            if (!BordeAnimadoInt.IsMouseCaptured && !ControlInt.IsMouseOver)
            {
                double DerechaX = Math.Abs(BordeAnimadoInt.ActualWidth - Mover.X);
                double AbajoY = Math.Abs(BordeAnimadoInt.ActualHeight - Mover.Y);

                // Bands are 10 pixels wide and are checked left, right, top, bottom, so in a
                // corner the side edge wins: at (5, 5) the edge is Izquierda. There is no else
                // here, so a point away from every edge keeps the previous edge and cursor until
                // another band is entered.
                if (Mover.X <= 10)
                    PosicionMouseTamano = E_PosicionMouseTamano.Izquierda;
                else if (DerechaX <= 10)
                    PosicionMouseTamano = E_PosicionMouseTamano.Derecha;
                else if (Mover.Y <= 10)
                    PosicionMouseTamano = E_PosicionMouseTamano.Arriba;
                else if (AbajoY <= 10)
                    PosicionMouseTamano = E_PosicionMouseTamano.Abajo;

                if (PosicionMouseTamano == E_PosicionMouseTamano.Abajo ||
                    PosicionMouseTamano == E_PosicionMouseTamano.Arriba)
                {
                    Mouse.OverrideCursor = Cursors.SizeNS;
                }
                else if (PosicionMouseTamano == E_PosicionMouseTamano.Izquierda ||
                         PosicionMouseTamano == E_PosicionMouseTamano.Derecha)
                {
                    Mouse.OverrideCursor = Cursors.SizeWE;
                }
            }
            else if (!ControlInt.IsMouseOver)
            {
                // Reached only while the border holds the capture and the pointer is off the
                // content, that is during an edge drag.
                if (PosicionMouseTamano == E_PosicionMouseTamano.Izquierda)
                {
                    // Every edge advances Centro each move, so only the movement since the last
                    // event is added to the size already reached. No size goes below 100.
                    double Nuevo = this.ActualWidth + (Centro.X - Mover.X);
                    Centro.X = Mover.X;
                    if (Nuevo < 100) Nuevo = 100;

                    this.Width = Nuevo;

                }
                else if (PosicionMouseTamano == E_PosicionMouseTamano.Derecha)
                {
                    // Worked example for the right edge: width 300, Centro.X 298 and the pointer
                    // moving to 310 give 300 − (298 − 310) = 312.
                    double Nuevo = this.ActualWidth - (Centro.X - Mover.X);
                    Centro.X = Mover.X;
                    if (Nuevo < 100) Nuevo = 100;

                    this.Width = Nuevo;

                }
                else if (PosicionMouseTamano == E_PosicionMouseTamano.Arriba)
                {
                    // Top and bottom work like left and right, on Y: dragging the top edge up from
                    // Centro.Y 4 to −2 grows a 200-high control to 206.
                    double Nuevo = this.ActualHeight + (Centro.Y - Mover.Y);
                    Centro.Y = Mover.Y;
                    if (Nuevo < 100) Nuevo = 100;

                    this.Height = Nuevo;
                }
                else if (PosicionMouseTamano == E_PosicionMouseTamano.Abajo)
                {
                    double Nuevo = this.ActualHeight - (Centro.Y - Mover.Y);
                    Centro.Y = Mover.Y;
                    if (Nuevo < 100) Nuevo = 100;

                    this.Height = Nuevo;

                }
            }
        }

        private void BordeAnimadoInt_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Ends any gesture that started on the border; the event is raised even when the press
            // was not on an edge.
            BordeAnimadoInt.ReleaseMouseCapture();
            AvisarFinalizoMovimiento();
        }

        private void BordeAnimadoInt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Presses on the content tunnel first and capture the mouse on the content, so by the
            // time this bubbling handler runs a content drag is already under way and must not
            // also start a resize.
            if (ControlInt.IsMouseCaptured) return;

            AvisarComenzoMovimiento();

            // Taken relative to the border, matching the positions BordeAnimadoInt_MouseMove
            // compares against.
            Centro = e.GetPosition(BordeAnimadoInt);
            Inicio = new Point(this.trasladar.X, this.trasladar.Y);

            BordeAnimadoInt.CaptureMouse();

            double DerechaX = Math.Abs(BordeAnimadoInt.ActualWidth - Centro.X);
            double AbajoY = Math.Abs(BordeAnimadoInt.ActualHeight - Centro.Y);

            // A press away from every edge resizes nothing, whatever edge was used before.
            if (Centro.X <= 10)
                PosicionMouseTamano = E_PosicionMouseTamano.Izquierda;
            else if (DerechaX <= 10)
                PosicionMouseTamano = E_PosicionMouseTamano.Derecha;
            else if (Centro.Y <= 10)
                PosicionMouseTamano = E_PosicionMouseTamano.Arriba;
            else if (AbajoY <= 10)
                PosicionMouseTamano = E_PosicionMouseTamano.Abajo;
            else
                PosicionMouseTamano = E_PosicionMouseTamano.Ninguna;

            if (PosicionMouseTamano == E_PosicionMouseTamano.Abajo ||
                PosicionMouseTamano == E_PosicionMouseTamano.Arriba)
            {
                Mouse.OverrideCursor = Cursors.SizeNS;
            }
            else if (PosicionMouseTamano == E_PosicionMouseTamano.Izquierda ||
                     PosicionMouseTamano == E_PosicionMouseTamano.Derecha)
            {
                Mouse.OverrideCursor = Cursors.SizeWE;
            }

        }

        /// <summary>
        /// Clears the application-wide resize cursor when the pointer reaches the content, so the
        /// content shows its own cursor.
        /// </summary>
        private void ControlInt_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Mouse.OverrideCursor != null)
                Mouse.OverrideCursor = null;
        }

        private void ControlInt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement Control = sender as UIElement;

            // Only a press on the content element itself starts a drag; presses on controls nested
            // inside it are left to those controls.
            if (Control.IsMouseDirectlyOver)
            {
                AvisarComenzoMovimiento();

                // Measured against this control, the same reference that ControlInt_MouseMove
                // uses.
                Centro = e.GetPosition(this);
                Inicio = new Point(this.trasladar.X, this.trasladar.Y);

                ControlInt.CaptureMouse();
            }
        }

        private void ControlInt_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releases capture and raises BordeFinalizoMovimiento on every left-button release
            // over the content, whether or not a drag ran.
            ControlInt.ReleaseMouseCapture();
            AvisarFinalizoMovimiento();
        }

        private void ControlInt_MouseMove(object sender, MouseEventArgs e)
        {
            if (ControlInt.IsMouseCaptured)
            {
                Point Mover = e.GetPosition(this);
                // Adds the change since the last move: Centro (50, 40) and pointer (55, 38) move
                // the content by +5, −2, and Centro then becomes (55, 38) for the next event.
                trasladar.X += (Mover.X - Centro.X);
                trasladar.Y += (Mover.Y - Centro.Y);

                BordeTrasladarX += (Mover.X - Centro.X);
                BordeTrasladarY += (Mover.Y - Centro.Y);

                Centro = Mover;
            }
        }

        /// <summary>
        /// The border edge a resize works on; Ninguna means the pointer is not in any 10-pixel edge
        /// band.
        /// </summary>
        private enum E_PosicionMouseTamano
        {
            Ninguna = 0,
            Arriba = 1,
            Abajo = 2,
            Izquierda = 3,
            Derecha = 4
        };
    }
}
