/*
 * Dialog window for adding an upload destination, with the same template-based title bar as the
 * other windows. WindowSetup, run from the Loaded handler, finds named template parts and wires
 * close, minimize, maximize and drag, and the register button closes the dialog with a true
 * result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace MireNia
{
    /// <summary>
    /// 投稿先設定を追加する画面コントロール
    /// </summary>
	public partial class UploadDestinationControl : Window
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
			// Buttons missing from the template are left unwired, while dragTarget is dereferenced
			// directly and must exist.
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
			// Flips the icon's second box on each call, then passes the actual change of window
			// state to winEvent.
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
			// One press drags the window; a double click toggles maximize instead.
			if (e.ClickCount == 1)
			{
				DragMove();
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
			Close();
		}

        /// <summary>
        /// WindowLoaded時のイベント
        /// </summary>
		private void UploadDestinationControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Template parts can only be found once the template has been applied, so setup waits
			// for Loaded.
			WindowSetup();
		}
		public UploadDestinationControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// 登録確認ボタンが押されたときのイベント
        /// </summary>
        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true makes ShowDialog return true to the caller, while
            // closing through _close_Click leaves no true result, so only this button signals a
            // confirmed entry.
            this.DialogResult = true;
            this.Close();
        }
    }
}
