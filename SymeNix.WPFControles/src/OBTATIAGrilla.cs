/*
 * Extends DataGrid to track the column of the current cell and to open a given column's cell of
 * the selected row for editing. It also plays appear and disappear storyboards from its template
 * when Visibility changes. The storyboards are read from the template's resources at Loaded, and
 * OnPropertyChanged starts them. GetRow, GetCell and GetVisualChild find row and cell containers,
 * scrolling virtualized ones into view so they get created.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace SymeNix.WPFControles
{    
    public class OBTATIAGrilla:DataGrid
    {
        public DataGridColumn ColumnaSeleccionada
        {
            get;
            private set;
        }

        /// <summary>
        /// The grid looks up its default style under its own type. That style's template must hold
        /// the GrillaAparece and GrillaDesaparece resources.
        /// </summary>
        static OBTATIAGrilla()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OBTATIAGrilla), new FrameworkPropertyMetadata(typeof(OBTATIAGrilla)));
        }

        public OBTATIAGrilla()
        {
            this.Loaded += new RoutedEventHandler(OBTATIAGrilla_Loaded);
        }
       
        /// <summary>
        /// The storyboards are null until Loaded runs, or when a key is missing. AparecerGrilla and
        /// DesaparecerGrilla do nothing in those cases.
        /// </summary>
        void OBTATIAGrilla_Loaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate Plantilla = this.Template;
            AnimacionAparece = (Storyboard)Plantilla.Resources["GrillaAparece"];
            AnimacionDesaparece = (Storyboard)Plantilla.Resources["GrillaDesaparece"];
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// The column is recorded before base raises CurrentCellChanged, so handlers of that event
        /// already see it.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            this.ColumnaSeleccionada = this.CurrentCell.Column;
            base.OnCurrentCellChanged(e);
        }

        /// <summary>
        /// The call does nothing when the column is already the selected one.
        /// </summary>
        public void EditarCeldaDeLaColumna(DataGridColumn Columna)
        {
            if (this.ColumnaSeleccionada == Columna) return;
            this.ColumnaSeleccionada = Columna;
            // The cell is looked up by SelectedIndex and the column's place in Columns, the order
            // of the row's cells whatever the display order, before CurrentCell moves. After
            // BeginEdit its Content gets the focus when it is a TextBox.
            DataGridCell CeldaAActualizar = this.GetCell(this.SelectedIndex, this.Columns.IndexOf(Columna));
            this.CurrentCell = new DataGridCellInfo(this.SelectedItem, Columna);
            this.BeginEdit();
            if (CeldaAActualizar != null && CeldaAActualizar.Content is TextBox)
                ((TextBox)CeldaAActualizar.Content).Focus();
        }
        private Storyboard AnimacionAparece;
        private Storyboard AnimacionDesaparece;
        public void AparecerGrilla()
        {
            if (this.AnimacionAparece != null)
                AnimacionAparece.Begin(this, this.Template);
        }

        public void DesaparecerGrilla()
        {
            if (this.AnimacionDesaparece != null)
                AnimacionDesaparece.Begin(this, this.Template);

        }

        /// <summary>
        /// Becoming Visible runs base and then the appear storyboard. Becoming Hidden while still
        /// partly opaque runs only the disappear storyboard and skips base. Collapsed, and Hidden
        /// at zero opacity, just go to base.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == UIElement.VisibilityProperty)
            {
                if ((Visibility)e.NewValue == Visibility.Visible)
                {
                    base.OnPropertyChanged(e);
                    AparecerGrilla();
                }
                else if ((Visibility)e.NewValue == Visibility.Hidden && this.Opacity > 0)
                    DesaparecerGrilla();
                else base.OnPropertyChanged(e);
            }
            else base.OnPropertyChanged(e);
        }

        /// <summary>
        /// The cell is found in the row's DataGridCellsPresenter. A cell not yet created, such as a
        /// virtualized column, is scrolled into view and looked up again. The result is null when
        /// the row cannot be found.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {            
            DataGridRow rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);                
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                if (cell == null)
                {
                    this.ScrollIntoView(rowContainer.Item, this.Columns[column]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }
                return cell;
            }
            return null;
        }

        /// <summary>
        /// The result is null for a negative index, or when the row is still not created after
        /// scrolling.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)this.ItemContainerGenerator.ContainerFromIndex(index);
            // No row is selected at -1, so there is nothing to bring into view.
            if (row == null && index >= 0)
            {
                // May be virtualized, bring into view and try again.
                this.UpdateLayout();
                this.ScrollIntoView(this.Items[index]);
                row = (DataGridRow)this.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// The search is depth-first in child order and goes down each child before moving to its
        /// next sibling. It returns the first match, or null if there is none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {            
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            
            return child;
        }
    }
}
