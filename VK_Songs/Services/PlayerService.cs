/*
 * Wraps a lazily created WPF MediaElement as a bindable playback view model, tracking the current
 * track, its index in a play list, and play, repeat and shuffle flags. PlayAudio starts a track
 * and may install a new list. Next and previous either step by one from the current track's place
 * in that list or, with shuffle on, jump to a random index, and both stop quietly past either end.
 * A half-second DispatcherTimer started by the constructor refreshes position and duration for
 * bindings. When a track ends or fails, the service replays it if repeat is on after a normal end,
 * and otherwise moves to the next track.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using VK_Songs.Properties;
using VK_Songs.VKAPI.Model;
using Yandex.Metrica;

namespace VK_Songs.Services
{
    public class PlayerService : ViewModelBase
    {
        private DispatcherTimer _positionTimer;
        private MediaElement _audioPlayer;

        public event EventHandler ChangeCurrentAudio;

        #region public field's

        /// <summary>
        /// Created on first access, which the constructor triggers through Start; its ticks run on
        /// the UI dispatcher every 500 ms.
        /// </summary>
        public DispatcherTimer PositionTimer
        {
            get
            {
                if (_positionTimer == null)
                {
                    _positionTimer = new DispatcherTimer();
                    _positionTimer.Interval = TimeSpan.FromMilliseconds(500);
                    _positionTimer.Tick += _positionTimer_Tick;
                }

                return _positionTimer;
            }
        }

        /// <summary>
        /// Manual load and unload behaviour means playback moves only through the Play and Pause
        /// calls in this class. The start volume comes from the saved 0–100 setting, so 75 becomes
        /// 0.75.
        /// </summary>
        public MediaElement AudioPlayer
        {
            get
            {
                if (_audioPlayer == null)
                {
                    _audioPlayer = new MediaElement();
                    _audioPlayer.LoadedBehavior = MediaState.Manual;
                    _audioPlayer.UnloadedBehavior = MediaState.Manual;
                    _audioPlayer.MediaEnded += _audioPlayer_MediaEnded;
                    _audioPlayer.MediaFailed += _audioPlayer_MediaFailed;
                    _audioPlayer.Volume = Volume / 100.0;
                }
                return _audioPlayer;
            }
        }
        /// <summary>
        /// Assigned only when PlayAudio receives a list; while it is null, NextAudio and PrevAudio
        /// return at once.
        /// </summary>
        private List<Audio> PlayList { get; set; }

        private Audio _currentAudio;
        public Audio CurrentAudio
        {
            get { return _currentAudio; }
            set
            {
                _currentAudio = value;
                RaisePropertyChanged("CurrentAudio");
            }
        }

        /// <summary>
        /// Position in PlayList; prev or next at an end can leave it at -1 or at PlayList.Count,
        /// and then nothing is played.
        /// </summary>
        private int _currentAudioIndex;
        public int CurrentAudioIndex
        {
            get { return _currentAudioIndex; }
            set
            {
                _currentAudioIndex = value;
                RaisePropertyChanged("CurrentAudioIndex");
            }
        }

        private bool _isPlaying;
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                _isPlaying = value;
                RaisePropertyChanged("IsPlaying");
            }
        }

        private bool _isRepeat;
        public bool IsRepeat
        {
            get
            {
                return _isRepeat;
            }
            set
            {
                _isRepeat = value;
                RaisePropertyChanged("IsRepeat");
            }
        }

        private bool _isShuffle;
        public bool IsShuffle
        {
            get
            {
                return _isShuffle;
            }
            set
            {
                _isShuffle = value;
                RaisePropertyChanged("IsShuffle");
            }
        }

        /// <summary>
        /// Kept in application settings as 0–100 and scaled for the player, so setting 40 gives a
        /// player volume of 0.4.
        /// </summary>
        public int Volume
        {
            get
            {
                return (int)Settings.Default.PlayerVolume;
            }
            set
            {
                Settings.Default.PlayerVolume = value;
                AudioPlayer.Volume = value / 100.0;
                RaisePropertyChanged("Volume");
            }
        }

        private double _playerDuration;
        public double PlayerDuration
        {
            get { return _playerDuration; }
            set
            {
                _playerDuration = value;
                RaisePropertyChanged("PlayerDuration");
            }
        }

        /// <summary>
        /// Has no backing field and reads the player's live position, so the timer raises
        /// PropertyChanged for it; setting it seeks the track.
        /// </summary>
        public double PlayerPositionSeconds
        {
            get
            {
                if(AudioPlayer == null)
                {
                    return 0;
                }
                return AudioPlayer.Position.TotalSeconds;
            }
            set
            {
                if(AudioPlayer == null)
                {
                    return;
                }
                AudioPlayer.Position = TimeSpan.FromSeconds(value);
                RaisePropertyChanged("PlayerPositionSeconds");
            }
        }

        private string _playerDurationTime;
        public string PlayerDurationTime
        {
            get { return _playerDurationTime; }
            set
            {
                _playerDurationTime = value;
                RaisePropertyChanged("PlayerDurationTime");
            }
        }

        private string _playerPositionSecondsTime;
        public string PlayerPositionSecondsTime
        {
            get { return _playerPositionSecondsTime; }
            set
            {
                _playerPositionSecondsTime = value;
                RaisePropertyChanged("PlayerPositionSecondsTime");
            }
        }

        #endregion public field's

        #region Commands

        public RelayCommand PlayPauseCommand { get; private set; }
        public RelayCommand NextAudioCommand { get; private set; }
        public RelayCommand PrevAudioCommand { get; private set; }
        public RelayCommand RepeatAudioCommand { get; private set; }
        public RelayCommand ShuffleAudioCommand { get; private set; }

        #endregion

        /// <summary>
        /// Starting the timer here also creates it; ticks do nothing until loaded media reports a
        /// duration.
        /// </summary>
        public PlayerService()
        {
            InitializeCommands();
            PositionTimer.Start();
        }

        #region private metod's

        private void InitializeCommands()
        {
            PlayPauseCommand = new RelayCommand(() =>
            {
                PlayPause();
            });

            NextAudioCommand = new RelayCommand(() =>
            {
                NextAudio();
            });

            PrevAudioCommand = new RelayCommand(() =>
            {
                PrevAudio();
            });

            RepeatAudioCommand = new RelayCommand(() =>
            {
                RepeatAudio();
            });

            ShuffleAudioCommand = new RelayCommand(() =>
            {
                ShuffleAudio();
            });
        }

        #endregion private metod's

        #region public core metod's

        /// <summary>
        /// An explicit track wins; otherwise PlayList[CurrentAudioIndex] is replayed, which is how
        /// NextAudio and PrevAudio pick their track. A new list makes the index come from IndexOf,
        /// which gives -1 if the track is not in it. A track must come from the argument, the list
        /// or an earlier call before its Url is used.
        /// </summary>
        public void PlayAudio(Audio currentAudio = null, List<Audio> playList = null)
        {
            if (currentAudio != null)
            {
                CurrentAudio = currentAudio;
            }
            else if (PlayList != null)
            {
                CurrentAudio = PlayList[CurrentAudioIndex];
            }

            if (playList != null)
            {
                PlayList = playList;
                CurrentAudioIndex = PlayList.IndexOf(CurrentAudio);
            }

            AudioPlayer.Source = new Uri(CurrentAudio.Url);
            AudioPlayer.Play();
            IsPlaying = true;

            OnChangeCurrentAudio();
        }

        public void PlayPause()
        {
            if (CurrentAudio == null && PlayList == null)
            {
                return;
            }

            if (IsPlaying)
            {
                AudioPlayer.Pause();
            }
            else
            {
                // Paused with no track chosen yet: start from the stored index through PlayAudio,
                // which sets IsPlaying itself, so the toggle below is skipped.
                if (CurrentAudio == null && PlayList.Count > 0)
                {
                    PlayAudio();
                    return;
                }
                AudioPlayer.Play();
            }
            // Flips the flag to match the pause or resume just done.
            IsPlaying = !IsPlaying;
        }

        public void NextAudio()
        {
            if (PlayList == null)
            {
                return;
            }

            // The index is first recomputed from CurrentAudio so the step is relative to the track
            // really playing, e.g. track found at 3 gives 4. Shuffle picks any index from 0 to
            // Count-1, which can be the current one again.
            if (!IsShuffle)
            {
                if (CurrentAudio != null)
                {
                    CurrentAudioIndex = PlayList.IndexOf(CurrentAudio);
                }
                CurrentAudioIndex += 1;
            }
            else
            {
                Random random = new Random();
                CurrentAudioIndex = random.Next(0, PlayList.Count);
            }

            // Stepping past the last track, e.g. Count 5 and index 4 becoming 5, stops without
            // playing and leaves the index at Count.
            if (CurrentAudioIndex == PlayList.Count)
            {
                return;
            }

            PlayAudio();
        }

        public void PrevAudio()
        {
            if (PlayList == null)
            {
                return;
            }

            if (!IsShuffle)
            {
                if (CurrentAudio != null)
                {
                    CurrentAudioIndex = PlayList.IndexOf(CurrentAudio);
                }
                CurrentAudioIndex -= 1;
            }
            else
            {
                Random random = new Random();
                CurrentAudioIndex = random.Next(0, PlayList.Count);
            }

            // Stepping back from the first track leaves -1 and plays nothing.
            if (CurrentAudioIndex < 0)
            {
                return;
            }

            PlayAudio();
        }

        /// <summary>
        /// Only toggles the flag; MediaEnded reads it.
        /// </summary>
        private void RepeatAudio()
        {
            if (IsRepeat)
            {
                IsRepeat = false;
            }
            else
            {
                IsRepeat = true;
            }
        }

        /// <summary>
        /// Only toggles the flag; NextAudio and PrevAudio read it.
        /// </summary>
        private void ShuffleAudio()
        {
            if (IsShuffle)
            {
                IsShuffle = false;
            }
            else
            {
                IsShuffle = true;
            }
        }

        #endregion public core metod's

        #region EventHendlers

        /// <summary>
        /// Formats as hours:minutes:seconds, so 185 seconds shows as "00:03:05".
        /// </summary>
        private void _positionTimer_Tick(object sender, EventArgs e)
        {
            if (AudioPlayer.NaturalDuration.HasTimeSpan)
            {
                RaisePropertyChanged("PlayerPositionSeconds");
                PlayerDuration = AudioPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                PlayerDurationTime = AudioPlayer.NaturalDuration.TimeSpan.ToString(@"hh\:mm\:ss");
                PlayerPositionSecondsTime = AudioPlayer.Position.ToString(@"hh\:mm\:ss");
            }
        }

        /// <summary>
        /// With repeat on, the same track is rewound and replayed and IsPlaying stays true.
        /// Otherwise it is marked stopped and NextAudio runs; PlayAudio sets it back to true if
        /// another track starts, and at the end of the list it stays false.
        /// </summary>
        private void _audioPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (IsRepeat)
            {
                AudioPlayer.Position = TimeSpan.Zero;
                AudioPlayer.Play();
                return;
            }
            IsPlaying = false;
            NextAudio();
        }

        /// <summary>
        /// A track that cannot be played is skipped in the same way, ignoring repeat.
        /// </summary>
        private void _audioPlayer_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            IsPlaying = false;
            NextAudio();
        }
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnChangeCurrentAudio()
        {
            if (ChangeCurrentAudio != null)
            {
                ChangeCurrentAudio(this, EventArgs.Empty);
            }
        }
    }
}
