/*
 * Range selector for a media player: two sliders mark a start and an end, and each handler keeps
 * start at or below end and redraws the SelectedRange bar at 4.8 pixels per slider unit.
 */
using System.Windows;
using System.Windows.Controls;

namespace MireNia
{
    /// <summary>
    /// MediaPlayerControl.xaml の相互作用ロジック
    /// </summary>
    public partial class MediaPlayerControl: UserControl
    {
		public MediaPlayerControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// StartSliderのvalueが変更されたときのイベント
        /// </summary>
        private void StartSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The tooltip shows the value truncated to an integer, so 12.7 appears as 12.
            this.StartSlider.ToolTip = ((int)StartSlider.Value).ToString();

            // Example: Start 10 and End 35 give a bar 120 wide, offset 48 from the left; dragging
            // Start to 40 sets it back to 35, which raises this handler again and draws a
            // zero-width bar.
            if (this.EndSlider.Value < StartSlider.Value)
            {
                this.StartSlider.Value = this.EndSlider.Value;
            }

            // シークレンジの表示を更新
            SelectedRange.Width = (EndSlider.Value - StartSlider.Value) * 4.8;
            SelectedRange.Margin = new Thickness(StartSlider.Value * 4.8, 0, 0, 0);
        }

        /// <summary>
        /// EndSliderのvalueが変更された時のイベント
        /// </summary>
        private void EndSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.EndSlider.ToolTip = ((int)EndSlider.Value).ToString();
            if (this.EndSlider.Value < StartSlider.Value)
            {
                this.EndSlider.Value = StartSlider.Value;
            }

            // シークレンジの表示を更新
            SelectedRange.Width = (EndSlider.Value - StartSlider.Value) * 4.8;
            SelectedRange.Margin = new Thickness(StartSlider.Value * 4.8, 0, 0, 0);
        }

        private void PlayButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void MuteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each click flips the volume popup between open and closed.
            this.Volume_Popup.IsOpen = !Volume_Popup.IsOpen;
        }
    }
}
