/*
 * Plays the single media file named in the plugin's initParams and keeps a progress slider, a
 * volume slider and a toggle play button in step with it. A 5 ms timer copies the playback
 * position into the progress slider. Pressing the progress area pauses playback and stops the
 * timer, so slider moves seek instead of being overwritten; releasing restarts the timer. The
 * mediaEnded flag makes the next play rewind first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Browser;

namespace AnimationTemplate
{
    public partial class MediaPlayer : UserControl
    {
        /// <summary>
        /// Set when playback reaches the end, and cleared by a slider seek or by the rewind in
        /// playButton_Click.
        /// </summary>
        bool mediaEnded = false;
        DispatcherTimer progressTimer = new DispatcherTimer();

        int currentText = 0;
        Storyboard animation;

        string transcriptURL;

        public MediaPlayer()
        {
            InitializeComponent();

            progressTimer.Interval = TimeSpan.FromMilliseconds(5);
            progressTimer.Tick += new EventHandler(progressTimer_Tick);

            mediaPlayer.MediaOpened += new RoutedEventHandler(mediaPlayer_MediaOpened);
            mediaPlayer.MediaEnded += new RoutedEventHandler(mediaPlayer_MediaEnded);

            progressSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(progressSlider_ValueChanged);
            progressSlider.MouseLeftButtonUp += new MouseButtonEventHandler(progressSlider_MouseLeftButtonUp);

            // initParams is read as "media;transcript": the first part becomes the player source,
            // and the second is later passed to the page's OpenTranscript function.
            String initParams = HtmlPage.Plugin.GetProperty("initParams").ToString();

            string[] vals = initParams.Split(';');
            mediaPlayer.Source = new Uri(vals[0], UriKind.RelativeOrAbsolute);
            transcriptURL = vals[1];

            transButton.Click += new RoutedEventHandler(transButton_Click);
        }

        void transButton_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Window.Invoke("OpenTranscript", new object[] { transcriptURL });
        }

        void mediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            mediaEnded = true;
            playButton.IsChecked = true;
        }

        void mediaPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // The slider range is the media length in milliseconds, the same unit used by the tick
            // handler and by seeking.
            progressSlider.Maximum = mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;

            progressTimer.Start();

            volumeSlider.Value = 7.5;
        }

        #region slider code

        void progressSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            progressTimer.Start();

            // An unchecked play button means playing, so playback resumes only if it was playing
            // before the press; a null state counts as checked.
            if (!(playButton.IsChecked.GetValueOrDefault(true)))
            {
                mediaPlayer.Play();
            }
        }

        private void progressArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mediaPlayer.Pause();
            progressTimer.Stop();
        }

        //These two (probably 3) functions allow the user to move the slider to 
        //jump to different positions in the media
        void progressSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // While the timer runs, value changes come from the tick handler and must not seek;
            // while the timer is stopped by a press, the changes are the user's and seek.
            if (!progressTimer.IsEnabled)
            {
                mediaPlayer.Position = TimeSpan.FromMilliseconds(progressSlider.Value);
                mediaEnded = false;
            }
        }

        void volumeSlider_ValueChanged(object sender, RoutedEventArgs e)
        {
            // The start value of 7.5 set in MediaOpened gives a volume of 0.75.
            mediaPlayer.Volume = volumeSlider.Value / 10;
        }

        #endregion

        /*
        * The timer keeps the progress slider in step with the
        * current media position.
        */
        void progressTimer_Tick(object sender, EventArgs e)
        {
            progressSlider.Value = mediaPlayer.Position.TotalMilliseconds;
        }

        private void playButton_Click(object sender, RoutedEventArgs e)
        {
            if (playButton.IsChecked.GetValueOrDefault(true) == false)
            {
                // After the end, Stop returns to the beginning, so Play starts the media over.
                if (mediaEnded)
                {
                    mediaPlayer.Stop();
                    mediaEnded = false;
                }

                mediaPlayer.Play();
            }
            else
            {
                mediaPlayer.Pause();
            }
        }

        private void controlCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void controlCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void startAudio_Click(object sender, RoutedEventArgs e)
        {
            controlsIn.Begin();
            mediaPlayer.Play();
        }
    }
}
