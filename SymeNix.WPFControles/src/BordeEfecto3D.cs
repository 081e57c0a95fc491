/*
 * Shows content inside a template border and, on collapse, takes a bitmap of that border, paints
 * it on a flat 3D plane and plays a storyboard that turns the plane about its vertical axis. On
 * expand it plays a separate template storyboard and raises BordeFinalizoMovimiento when that
 * storyboard finishes. The named template parts and the collapse storyboard are looked up on
 * Loaded. The expand storyboard is cloned in OnApplyTemplate. ColapsarBorde therefore needs the
 * control to have loaded first. Each collapse rebuilds the camera and plane from the border's
 * current size before taking the bitmap, so the 3D picture matches the 2D layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace SymeNix.WPFControles
{
    public class BordeEfecto3D : ContentControl
    {
        #region Events

        /// <summary>
        /// Raised with this control as argument when the expand storyboard completes; the collapse
        /// storyboard raises nothing.
        /// </summary>
        public event BordeFinalizoMovimientoDelegate BordeFinalizoMovimiento;
        #endregion

        #region Propiedades

        public static readonly DependencyProperty ColapsarProperty =
        DependencyProperty.Register("Colapsar", typeof(System.Boolean), typeof(BordeEfecto3D));
        /// <summary>
        /// Only assignments through this CLR property start an animation: writes made by a binding,
        /// a style or SetValue go straight to the dependency property and skip this setter. true
        /// runs ColapsarBorde and false runs ExpandirBorde, even when the value has not changed.
        /// </summary>
        public bool Colapsar
        {
            get
            {
                return (bool)this.GetValue(ColapsarProperty);
            }
            set
            {
                this.SetValue(ColapsarProperty, value);
                _colapsar = value;

                if (_colapsar)
                    ColapsarBorde();
                else
                    ExpandirBorde();
            }
        }

        public static readonly DependencyProperty AnguloRotacionProperty =
        DependencyProperty.Register("AnguloRotacion", typeof(System.Int32), typeof(BordeEfecto3D));
        /// <summary>
        /// Degrees the plane turns about the Y axis during collapse. ColapsarBorde reads it through
        /// the getter, so the dependency property value is what counts, and with no default in the
        /// registration it starts at 0.
        /// </summary>
        public int AnguloRotacion
        {
            get
            {
                return (int)this.GetValue(AnguloRotacionProperty);
            }
            set
            {
                this.SetValue(AnguloRotacionProperty, value);

                if (value != _anguloRotacion)
                    _anguloRotacion = value;
            }
        }
        private bool _colapsar = false;
        private int _anguloRotacion = 45;
        private Storyboard AnimacionColapsar;
        private Storyboard AnimacionExpandir;
        private Viewport3D Puerto3D;
        private Border BordeEfecto3DPrincipal;
        private GeometryModel3D BE3D_Model;
        #endregion

        static BordeEfecto3D()
        {
            // Modify the value of the DefaultStyleKeyProperty to 
            // explicitly tell the framework to retrieve the
            // control's style from themes\generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BordeEfecto3D),
                new FrameworkPropertyMetadata(typeof(BordeEfecto3D)));

        }

        public BordeEfecto3D()
        {
            this.Loaded += new RoutedEventHandler(BordeEfecto3D_Loaded);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();


            // The expand storyboard is a theme resource keyed by ComponentResourceKey and is
            // pulled in through Tag, so any Tag value set on this control is replaced.
            this.SetResourceReference(FrameworkElement.TagProperty,
                new ComponentResourceKey(typeof(BordeEfecto3D), "BordeEfecto3DExpandir"));
            // Cloned so each instance has its own storyboard and its own Completed handler instead
            // of sharing the resource.
            this.AnimacionExpandir = ((Storyboard)this.Tag).Clone();

            AnimacionExpandir.Completed += new EventHandler(AnimacionExpandir_Completed);

        }

        void BordeEfecto3D_Loaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate Plantilla = this.Template;

            // Unlike the expand storyboard, this one is used as found in the template:
            // ColapsarBorde reads its children by index but never starts it itself.
            this.AnimacionColapsar = (Storyboard)Plantilla.Resources["BordeEfecto3DColapsar"];


            // These named parts stay null until Loaded runs, and both ColapsarBorde and the size
            // handler rely on them.
            BordeEfecto3DPrincipal =
            (Border)(Plantilla.FindName("BordeEfecto3DPrincipal", this));
            BE3D_Model =
            (GeometryModel3D)(Plantilla.FindName("BE3D_Model", this));
            this.Puerto3D =
                (Viewport3D)(Plantilla.FindName("BE3D_viewport3D", this));
            // Removed first, so loading again does not hook it twice.
            this.Puerto3D.SizeChanged -=
                        new System.Windows.SizeChangedEventHandler(Puerto3D_SizeChanged);
            this.Puerto3D.SizeChanged +=
                        new System.Windows.SizeChangedEventHandler(Puerto3D_SizeChanged);

        }

        void Puerto3D_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // The plane is 2 units tall, so its half width equals the border's width divided by
            // its height.
            double AspectRatio = BordeEfecto3DPrincipal.ActualWidth / BordeEfecto3DPrincipal.ActualHeight;

            PerspectiveCamera theCamera = new PerspectiveCamera();
            theCamera.FieldOfView = 60;
            theCamera.LookDirection = new Vector3D(0, 0, -1);
            theCamera.UpDirection = new Vector3D(0, 1, 0);
            // WPF's FieldOfView is horizontal, so at 60 degrees the half width visible at distance
            // d is d·tan 30°. Setting d = AspectRatio / tan 30° makes the plane fill the view edge
            // to edge. For a 200×100 border, AspectRatio is 2 and the camera sits about 3.46 units
            // from the plane.
            double Distancia = AspectRatio /
                               Math.Tan(30 * Math.PI / 180);
            theCamera.Position = new System.Windows.Media.Media3D.Point3D(0, 0, Distancia);
            this.Puerto3D.Camera = theCamera;

            // Define the Plane
            MeshGeometry3D theMesh = new MeshGeometry3D();
            Point3DCollection thePoints = theMesh.Positions;
            theMesh.Positions = null;
            // Corners go top-left, bottom-left, bottom-right, top-right; the triangle indices and
            // texture coordinates below depend on this order.
            thePoints.Add(new Point3D(-AspectRatio, 1, 0));
            thePoints.Add(new Point3D(-AspectRatio, -1, 0));
            thePoints.Add(new Point3D(AspectRatio, -1, 0));
            thePoints.Add(new Point3D(AspectRatio, 1, 0));
            theMesh.Positions = thePoints;

            // Every corner's normal points along +Z, toward the camera.
            theMesh.Normals.Add(new Vector3D(0, 0, 1));
            theMesh.Normals.Add(new Vector3D(0, 0, 1));
            theMesh.Normals.Add(new Vector3D(0, 0, 1));
            theMesh.Normals.Add(new Vector3D(0, 0, 1));

            // Seen from +Z, the two triangles (0,1,2) and (0,2,3) are counter-clockwise, which WPF
            // treats as the front face, and together they cover the rectangle.
            theMesh.TriangleIndices = new System.Windows.Media.Int32Collection(new int[]{ 
                        0, 1, 2, 0, 2, 3});

            // Texture point (0,0) is the bitmap's top-left, so it lands on the top-left corner and
            // the bitmap appears upright.
            theMesh.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            theMesh.TextureCoordinates.Add(new System.Windows.Point(0, 1));
            theMesh.TextureCoordinates.Add(new System.Windows.Point(1, 1));
            theMesh.TextureCoordinates.Add(new System.Windows.Point(1, 0));

            this.BE3D_Model.Geometry = theMesh;

        }

        public void ColapsarBorde()
        {
            // Rebuilds the camera and plane for the current size first; the handler never reads
            // its arguments, so null is passed.
            Puerto3D_SizeChanged(null, null);
            // Sets the Image onto the Model

            Brush theImageBrush = CreateBrushFromUIElementWithBitmap(BordeEfecto3DPrincipal);

            DiffuseMaterial theMaterial = new DiffuseMaterial(theImageBrush);
            this.BE3D_Model.Material = theMaterial;

            Storyboard NewStoryBoard = new Storyboard();

            // The template storyboard must hold at least six timelines: index 0 and indexes 2 to 5
            // are reused in order, and index 1 is left out and replaced by the rotation built
            // here.
            TimelineCollection ExistingAnimations = this.AnimacionColapsar.Children;

            NewStoryBoard.Children.Add(ExistingAnimations[0]);

            Rotation3DAnimationUsingKeyFrames RotationsAnimation = new Rotation3DAnimationUsingKeyFrames();
            RotationsAnimation.SetValue(Storyboard.TargetNameProperty, "BE3D_Model");
            // Targets the third transform of the model's Transform3DGroup, so the template must
            // give BE3D_Model a group with at least three children, the third being a
            // RotateTransform3D.
            RotationsAnimation.SetValue(Storyboard.TargetPropertyProperty,
            new PropertyPath("(Model3D.Transform).(Transform3DGroup.Children)[2].(RotateTransform3D.Rotation)"));

            EasingRotation3DKeyFrame EstablecerRotacion1 = new EasingRotation3DKeyFrame();

            // The keyframes turn the plane about the Y axis from 0 at the start to AnguloRotacion
            // at 500 ms; with AnguloRotacion 45 that is 0° to 45° over half a second.
            EstablecerRotacion1.KeyTime = System.Windows.Media.Animation.KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));

            EstablecerRotacion1.Value = new AxisAngleRotation3D(Vector3D.Parse("0,1,0"), 0);

            EasingRotation3DKeyFrame EstablecerRotacion2 = new EasingRotation3DKeyFrame();

            EstablecerRotacion2.KeyTime = System.Windows.Media.Animation.KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(500));

            EstablecerRotacion2.Value = new AxisAngleRotation3D(Vector3D.Parse("0,1,0"), AnguloRotacion);

            RotationsAnimation.KeyFrames.Add(EstablecerRotacion1);
            RotationsAnimation.KeyFrames.Add(EstablecerRotacion2);

            NewStoryBoard.Children.Add(RotationsAnimation);

            for (int i = 2; i < 6; i++)
                NewStoryBoard.Children.Add(ExistingAnimations[i]);

            // Begun against the template so the target names in the timelines resolve to template
            // parts.
            NewStoryBoard.Begin(this, this.Template);
        }

        public void ExpandirBorde()
        {
            // Plays the cloned expand storyboard; its Completed handler then raises
            // BordeFinalizoMovimiento.
            AnimacionExpandir.Begin(this, this.Template);
        }

        private void AnimacionExpandir_Completed(object sender, EventArgs e)
        {
            if (BordeFinalizoMovimiento != null)
                BordeFinalizoMovimiento(this);
        }

        /// <summary>
        /// Creates a brush with one chosen UIElement.
        /// This method will gather a bitmap out of the UIElement given as parameter.
        /// </summary>
        /// <param name="element">Any object, that inherits from UIElement, can be used as visual brush.</param>
        public static Brush CreateBrushFromUIElementWithBitmap(UIElement element)
        {
            // Returns null for anything that is not a FrameworkElement or that has no width yet,
            // such as an element not laid out.
            FrameworkElement feElement = element as FrameworkElement;

            if (feElement == null || feElement.ActualWidth == 0)
                return null;


            {
                // The bitmap rounds the layout size up to whole pixels at 96 DPI, one pixel per
                // device-independent unit; a 150.2×80 element gives a 151×80 bitmap.
                RenderTargetBitmap rtb = new RenderTargetBitmap(
                          (int)Math.Ceiling(feElement.ActualWidth),
                          (int)Math.Ceiling(feElement.ActualHeight),
                            96, 96, PixelFormats.Default);
                rtb.Render(element);

                ImageBrush vb = new ImageBrush();
                vb.ImageSource = rtb;
                vb.ViewportUnits = BrushMappingMode.RelativeToBoundingBox;
                // Fill stretches the bitmap over the whole painted area, so it covers the plane's
                // 0–1 texture space exactly.
                vb.Stretch = Stretch.Fill;
                vb.TileMode = TileMode.Tile;

                return vb;
            }
        }

    }

}
