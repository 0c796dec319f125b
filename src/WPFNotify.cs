/*
 * Bindable state for the overlay: formatted strings, brushes and icon visibilities that
 * MainWindow.Info overwrites on each timer tick. Each property pairs a backing field with a setter
 * that stores the value and then raises PropertyChanged under the property's own name, even when
 * the value did not change. The visibilities come in three sets of three, for the audit status,
 * the kitchen CSR status and the rating medals. Info writes each set together, so it leaves at
 * most one icon per set visible.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LormeDor.Front.Plugin.KitchenScreenRating.DTOs;

namespace LormeDor.Front.Plugin.KitchenScreenRating
{
    /// <summary>
    /// View model for the overlay window; MainWindow.xaml creates the single instance as the
    /// resource "ViewModel", and every setter raises PropertyChanged so the bindings there refresh.
    /// </summary>
    class WPFNotify : INotifyPropertyChanged
    {

        /// <summary>
        /// Info supplies this text already formatted, for example "№ 57", "12 мин" or "87%". These
        /// fields stay null until first set.
        /// </summary>
        private string cpData;
        private string review1;
        private string order1;
        private string order2;
        private string order3;
        private string timeOrder1;
        private string timeOrder2;
        private string timeOrder3;
        private string midTime;
        private string revenueRate;

        private string atoRate;
        private string dateAto;


        /// <summary>
        /// These stay null until Info sets them, which it does only for recognised status or review
        /// type strings.
        /// </summary>
        private Brush atoRateColor;
        private Brush reviewBack;
        private Brush cpDataText;

        /// <summary>
        /// default(Visibility) is Visible, so until Info assigns a set, every icon in that set
        /// binds as visible.
        /// </summary>
        private Visibility glass2Visibility;
        private Visibility fearful2Visibility;
        private Visibility neutral2Visibility;

        private Visibility fearfulVisibility;
        private Visibility neutralVisibility;
        private Visibility glassVisibility;

        /// <summary>
        /// Medal set; Info changes it only when the revenue entry belongs to the configured
        /// kitchen.
        /// </summary>
        private Visibility goldVisibility;
        private Visibility silVisibility;
        private Visibility bronVisibility;


        /// <summary>
        /// Silver medal, made visible for rating 2.
        /// </summary>
        public Visibility SilVisibility
        {
            get { return silVisibility; }
            set
            {
                silVisibility = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bronze medal, made visible for rating 3.
        /// </summary>
        public Visibility BronVisibility
        {
            get { return bronVisibility; }
            set
            {
                bronVisibility = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gold medal, made visible for rating 1.
        /// </summary>
        public Visibility GoldVisibility
        {
            get { return goldVisibility; }
            set
            {
                goldVisibility = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Audit set: Fearful for POOR, Neutral for NORMAL and Glass for OK.
        /// </summary>
        public Visibility FearfulVisibility
        {
            get { return fearfulVisibility; }
            set
            {
                fearfulVisibility = value;
                OnPropertyChanged();
            }
        }
        public Visibility NeutralVisibility
        {
            get { return neutralVisibility; }
            set
            {
                neutralVisibility = value;
                OnPropertyChanged();
            }
        }
        public Visibility GlassVisibility
        {
            get { return glassVisibility; }
            set
            {
                glassVisibility = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Kitchen CSR set, using the same status mapping as the audit set.
        /// </summary>
        public Visibility Fearful2Visibility
        {
            get { return fearful2Visibility; }
            set
            {
                fearful2Visibility = value;
                OnPropertyChanged();
            }
        }

        public Visibility Neutral2Visibility
        {
            get { return neutral2Visibility; }
            set
            {
                neutral2Visibility = value;
                OnPropertyChanged();
            }
        }

        public Visibility Glass2Visibility
        {
            get { return glass2Visibility; }
            set
            {
                glass2Visibility = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Colour of the CSR percentage: green, gold, red or black depending on the status.
        /// </summary>
        public Brush CpDataText
        {
            get { return cpDataText; }
            set
            {
                cpDataText = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Background of the review text: light pink for NEGATIVE and light green for POSITIVE.
        /// </summary>
        public Brush ReviewBack
        {
            get { return reviewBack; }
            set
            {
                reviewBack = value;
                OnPropertyChanged();
            }
        }

        public Brush ATORateColor
        {
            get { return atoRateColor; }
            set
            {
                atoRateColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Audit creation date formatted with DateTime.ToString, so the current culture decides its
        /// layout.
        /// </summary>
        public string DateAto
        {
            get { return dateAto; }
            set
            {
                dateAto = value;
                OnPropertyChanged();
            }
        }
        public string ATORate
        {
            get { return atoRate; }
            set
            {
                atoRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Revenue truncated to whole units and grouped with spaces by Info's NumberFormatInfo.
        /// </summary>
        public string RevenueRate
        {
            get { return revenueRate; }
            set
            {
                revenueRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Average ticket time in whole minutes, already truncated by Info.
        /// </summary>
        public string MidTime
        {
            get { return midTime; }
            set
            {
                midTime = value;
                OnPropertyChanged();
            }
        }

        public string TimeOrder3
        {
            get { return timeOrder3; }
            set
            {
                timeOrder3 = value;
                OnPropertyChanged();
            }
        }
        public string TimeOrder2
        {
            get { return timeOrder2; }
            set
            {
                timeOrder2 = value;
                OnPropertyChanged();
            }
        }
        public string TimeOrder1
        {
            get { return timeOrder1; }
            set
            {
                timeOrder1 = value;
                OnPropertyChanged();
            }
        }

        public string Order3
        {
            get { return order3; }
            set
            {
                order3 = value;
                OnPropertyChanged();
            }
        }
        public string Order2
        {
            get { return order2; }
            set
            {
                order2 = value;
                OnPropertyChanged();
            }
        }
        public string Order1
        {
            get { return order1; }
            set
            {
                order1 = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Date and text of the first review, separated by CR LF.
        /// </summary>
        public string Review1
        {
            get { return review1; }
            set
            {
                review1 = value;
                OnPropertyChanged();
            }
        }

        public string CpData
        {
            get { return cpData; }
            set
            {
                cpData = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills prop with the calling setter's property name, so the
        /// SilVisibility setter raises "SilVisibility". With no subscribers the call does nothing.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
