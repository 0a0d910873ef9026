/*
 * Custom-framed player window. The constructor registers the Loaded handler before
 * InitializeComponent, and on Loaded WindowSetup takes named parts from the control template and
 * attaches the close, minimize, maximize and drag handlers. Minimizing and maximizing go through a
 * WindowEvent instance that is created in WindowSetup, so those handlers depend on Loaded having
 * run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace MireNia
{
    /// <summary>
    /// PlayerWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PlayerWindow: Window
    {
        private Button _close;
        private Button _minimize;
        private Button _maximize;

        private Rectangle dragTarget;

        /// <summary>
        /// ウィンドウの移動、リサイズを扱うクラスのオブジェクト
        /// </summary>
        private WindowEvent winEvent;

        private Path maximizeBox2;
        private Path maximizeBox1;
        private Canvas maximizeCanvas;

        /// <summary>
        /// コントロールテンプレートを読み込んで各部品にハンドラを追加する
        /// </summary>
        private void WindowSetup()
        {
            // ウィンドウの移動、リサイズを扱うインスタンスを作る
            winEvent = new WindowEvent();

            // コントロールテンプレートからボタンを取得
            // PART_Close, PART_Minimize, PART_Maximizeはコントロールテンプレートで定義された名称
            _close = (Button)this.Template.FindName("PART_Close", this);
            _minimize = (Button)this.Template.FindName("PART_Minimize", this);
            _maximize = (Button)this.Template.FindName("PART_Maximize", this);
            maximizeBox1 = (Path)this.Template.FindName("maximizeBox1", this);
            maximizeBox2 = (Path)this.Template.FindName("maximizeBox2", this);

            maximizeCanvas = (Canvas)this.Template.FindName("maximizeCanvas", this);
            // ウィンドウドラッグ用の領域を取得し、ハンドラを追加
            dragTarget = (Rectangle)this.Template.FindName("dragTarget", this);
            // A button missing from the template is simply left unwired, but dragTarget has no
            // such check and must be present; a part of another type makes its cast throw.
            dragTarget.MouseLeftButtonDown += new MouseButtonEventHandler(dragTarget_MouseLeftButtonDown);

            // 各ボタンにハンドラを追加
            if (null != _close)
            {
                _close.Click += new RoutedEventHandler(_close_Click);
            }
            if (null != _minimize)
            {
                _minimize.Click += new RoutedEventHandler(_minimize_Click);
            }
            if (null != _maximize)
            {
                _maximize.Click += new RoutedEventHandler(_maximize_Click);
            }
        }

        /// <summary>
        /// ウィンドウ最大化
        /// </summary>
        private void _maximize_Click(object sender, RoutedEventArgs e)
        {
            // The visibility of maximizeBox2 follows the maximize icon and flips on every call,
            // including double clicks on the drag area; the canvas is set to 12 by 10 in either
            // state.
            if (maximizeBox2.Visibility == System.Windows.Visibility.Hidden)
            {
                maximizeBox2.Visibility = System.Windows.Visibility.Visible;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;

            }
            else
            {
                maximizeBox2.Visibility = System.Windows.Visibility.Hidden;
                maximizeCanvas.Width = 12;
                maximizeCanvas.Height = 10;

            }
            winEvent.Maximize(this);
        }

        /// <summary>
        /// ウィンドウ最小化
        /// </summary>
        private void _minimize_Click(object sender, RoutedEventArgs e)
        {
            // Relies on winEvent, which exists only after WindowSetup has run.
            winEvent.Minimize(this);
        }


        private void dragTarget_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A single press drags the window; a double click reaches ClickCount 2 and toggles
            // maximize through maximize_Click.
            if (e.ClickCount == 1)
            {
                this.DragMove();
            }
            else if (e.ClickCount > 1)
            {
                maximize_Click(null, null);
            }
        }

        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            _maximize_Click(sender, e);
        }

        /// <summary>
        /// ウィンドウクローズ
        /// </summary>
        private void _close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void PlayerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }
        public PlayerWindow()
        {
            // Subscribed before InitializeComponent so that the handler is in place before the
            // window can load.
            this.Loaded += new System.Windows.RoutedEventHandler(PlayerWindow_Loaded);
            InitializeComponent();
        }
    }
}
