/*
 * Holds the map state that a map view binds to: zoom, pitch, rotation, button text, pins and
 * accommodation items. Most setters raise a change notification only when the value actually
 * changes, and pitch and rotation use a 0.001 tolerance. The zoom commands step ZoomLevel by one,
 * and every zoom change then invokes GetMapScaleReciprocalFunc if the view has supplied it. The
 * animation helpers set preset camera values and then wait a fixed time. Annotation select and
 * deselect delegates are settable so the view can provide them.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Mobility.Models;
using Mobility.Services.CallApiService;
using Mobility.ViewModels.Base;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.ViewModels
{
    public class TourMapViewModel : ViewModelBase
    {
        public IApiService apiService;

        private ObservableCollection<AccomadationModel> _accamodationItem;

        /// <summary>
        /// Of these commands, only ZoomInCommand and ZoomOutCommand are assigned in the
        /// constructor; the others stay null unless something else sets them.
        /// </summary>
        public Command StartAnimateCommand { get; set; }
        public Command ZoomInCommand { get; set; }
        public Command ZoomOutCommand { get; set; }
        public Command DownloadOfflineMapCommand { get; set; }
        public Command LoadOfflinePacksCommand { get; set; }

        public Command ClearOfflinePackCommand { get; set; }
        public Command ShowMenuListCommand { get; private set; }

        private double _RotatedDegree;
        private double _Pitch;
        public string _mapButtonText;
        private double _ZoomLevel;
        private Action<Tuple<string, bool>> _SelectAnnotationAction;
        private Action<Tuple<string, bool>> _DeselectAnnotationAction;

        public double RotatedDegree
        {
            get { return _RotatedDegree; }
            set
            {
                // The tolerance suppresses tiny changes. Moving from 60 to 60.0005 raises nothing,
                // while moving from 60 to 60.01 notifies.
                if (Math.Abs(_RotatedDegree - value) > 0.001)
                {
                    _RotatedDegree = value;
                    OnPropertyChanged("RotatedDegree");
                }
            }
        }

        public double Pitch
        {
            get { return _Pitch; }
            set
            {
                if (Math.Abs(_Pitch - value) > 0.001)
                {
                    _Pitch = value;
                    OnPropertyChanged("Pitch");
                }
            }
        }

        public string MapButtonText
        {
            get { return _mapButtonText; }
            set
            {
                // A null value is ignored, so the text can never be cleared through this setter;
                // the constructor sets it to "Start".
                if (value != null && value != _mapButtonText)
                {
                    _mapButtonText = value;
                    OnPropertyChanged("MapButtonText");
                }
            }
        }



        public double ZoomLevel
        {
            get { return _ZoomLevel; }
            set
            {
                // Compared exactly. A real change notifies first and then calls
                // GetMapScaleReciprocalFunc, so the callback sees the new ZoomLevel.
                if (value != _ZoomLevel)
                {
                    _ZoomLevel = value;
                    OnPropertyChanged("ZoomLevel");
                    GetMapScaleReciprocalFunc?.Invoke();
                }
            }
        }

        /// <summary>
        /// Assigned from outside this class; it is invoked only from the ZoomLevel setter.
        /// </summary>
        public Func<double> GetMapScaleReciprocalFunc { get; set; }

        public Action<Tuple<string, bool>> SelectAnnotationAction
        {
            get { return _SelectAnnotationAction; }
            set
            {
                // Always notifies, even when the same delegate is assigned again.
                _SelectAnnotationAction = value;
                OnPropertyChanged(nameof(SelectAnnotationAction));
            }
        }

        private float percentage;
        public float Percentage
        {
            get { return percentage; }
            set
            {
                // Floats are compared exactly here, unlike Pitch and RotatedDegree, so any
                // difference at all raises the change.
                if (value != percentage)
                {
                    percentage = value;
                    OnPropertyChanged("Percentage");
                }
            }
        }

        public Action<Tuple<string, bool>> DeselectAnnotationAction
        {
            get { return _DeselectAnnotationAction; }
            set
            {
                _DeselectAnnotationAction = value;
                OnPropertyChanged(nameof(DeselectAnnotationAction));
            }
        }


        public TourMapViewModel()
        {
            ZoomInCommand = new Command(ZoomIn);
            ZoomOutCommand = new Command(ZoomOut);
            MapButtonText = "Start";
        }

        /// <summary>
        /// Goes through the ZoomLevel setter, so for example 16 becomes 15, raising the
        /// notification and the scale callback. No lower or upper bound is applied here.
        /// </summary>
        void ZoomOut(object obj)
        {
            ZoomLevel--;
        }

        void ZoomIn(object obj)
        {
            ZoomLevel++;
        }

        /// <summary>
        /// The setters notify at once. The one-second delay only holds the awaiting caller, giving
        /// the view time to animate before the next step.
        /// </summary>
        async Task SetAnimateLocationPitch()
        {
            Pitch = 15;
            ZoomLevel = 16;
            await Task.Delay(1000);
        }

        /// <summary>
        /// Same pattern as SetAnimateLocationPitch, but rotates to 60 degrees instead of tilting.
        /// </summary>
        async Task SetAnimateLocationRotateDegree()
        {
            RotatedDegree = 60;
            ZoomLevel = 16;
            await Task.Delay(1000);
        }

        /// <summary>
        /// Sets zoom 16 and then holds the caller for two seconds; an exception from the setter,
        /// such as one from the scale callback, is reported and the wait still happens.
        /// </summary>
        async Task SetAnimateLocationZoomLevel()
        {
            try
            {
                ZoomLevel = 16;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            await Task.Delay(2000);
        }

        public ObservableCollection<AccomadationModel> AccomadationItem
        {
            get { return _accamodationItem; }
            // Unlike the other properties, this one raises the change on every assignment,
            // including the same instance.
            set { _accamodationItem = value; OnPropertyChanged("AccomadationItem"); }
        }

        public ObservableCollection<Pin> _pinsCollection;


        public ObservableCollection<Pin> PinsCollection
        {
            get { return _pinsCollection; }
            set
            {
                // Only a different collection instance notifies; pins added to or removed from the
                // current collection rely on its own collection events.
                if (value != _pinsCollection)
                {
                    _pinsCollection = value;
                    OnPropertyChanged("PinsCollection");
                }
            }
        }

        public override void InitializeAsync(object navigationData)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                { "Account Code", SettingsService.Accountcode },
                { "Booking number", SettingsService.BkgNo.ToString()},
                {"Last name", SettingsService.LoginLastName}
                });
            }
        }
    }
}
