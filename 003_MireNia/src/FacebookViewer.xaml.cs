/*
 * Custom-framed window that shows HTML in an embedded browser. The constructor subscribes to
 * Loaded before InitializeComponent, and on Loaded WindowSetup looks up named parts of the control
 * template and wires the close, minimize, maximize and drag handlers. Minimizing and maximizing
 * are handed to a WindowEvent instance. The title-bar rectangle drags the window on a single press
 * or toggles maximize on a double click, and closing the window disposes the browser.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace MireNia
{
    /// <summary>
    /// FacebookViewer.xaml の相互作用ロジック
    /// </summary>
    public partial class FacebookViewer : Window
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
            // Template parts can only be found after the template is applied, which is why setup
            // runs from Loaded; the buttons are null-checked but dragTarget is used directly, so
            // the template must define a Rectangle with that name.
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
            // Swaps the maximize icon between its two states by toggling the second box's
            // visibility, so that part must exist in the template; it then hands the window to
            // winEvent.Maximize.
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
            winEvent.Minimize(this);
        }


        private void dragTarget_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A first press starts a drag of the whole window; the second press of a double click
            // has ClickCount 2 and toggles maximize instead of dragging.
            if (e.ClickCount == 1)
            {
                this.DragMove();
            }
            else if (e.ClickCount > 1)
            {
                // Passes a null sender and null arguments, which the maximize handler never reads.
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

        private void FacebookViewer_Loaded(object sender, RoutedEventArgs e)
        {
            WindowSetup();
        }

        /// <summary>
        /// Facebookに貼り付けたいURL
        /// </summary>
        private string videoUrl = String.Empty;

        /// <summary>
        /// プレイヤーを閉じたときのイベント
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The browser is disposed as the window closes, so the page it holds is released
            // together with the window.
            this.browser.Dispose();
        }
        public FacebookViewer()
        {
            this.Loaded += new System.Windows.RoutedEventHandler(FacebookViewer_Loaded);
            InitializeComponent();
        }

        /// <summary>
        /// 動画URLのセット
        /// </summary>
        public string VideoUrl
        {
            set
            {
                // Despite the property's name, the value is passed to NavigateToString, so it must
                // be HTML markup to render, not an address; assigning the same string again does
                // not reload the page.
                if (this.videoUrl != value)
                {
                    this.videoUrl = value;
                    // facebookに埋め込み表示できるHTMLソース
                    // 動顔を再生できるようにしたHTMLソースを表示する
                    this.browser.NavigateToString(this.videoUrl);
                }
            }
        }
    }
}
