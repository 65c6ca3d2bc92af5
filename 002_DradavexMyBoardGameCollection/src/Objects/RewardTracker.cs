/*
 * Tracks ad-free time as one projected end time, which is loaded from and saved to AppSettings as
 * JSON. Create restores the saved state. EarnedAdFree pushes the end time forward, saves, and
 * broadcasts "RewardAdded" through MessagingCenter. DoPremiumAction grants an action to premium
 * buyers at once. Otherwise it spends that action's cost in minutes from the remaining time, and
 * if too little is left it opens the purchase popup. The computed remaining-time properties are
 * marked JsonIgnore, so only AddFreeUntilProjected is serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Objects.Enumerations;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Objects
{
    public class RewardTracker
    {
        #region Fields
        /// <summary>
        /// Each reward adds 360 minutes, which is six hours.
        /// </summary>
        public const int MinutesAddedPerRewardVideo = 360;

        /// <summary>
        /// Cost in minutes for each premium action. The lookup uses the indexer, so any action
        /// passed in needs an entry here.
        /// </summary>
        public static readonly Dictionary<PremiumActions, int> _minutesForAction = new Dictionary<PremiumActions, int>
        {
           { PremiumActions.TrackingViewMoreThenTwo, 30},
           { PremiumActions.ImageSearch, 60},
           { PremiumActions.FastJump, 20},
           {PremiumActions.SortList,30}
        };
        #endregion

        #region Factory methods
        /// <summary>
        /// Returns a fresh tracker with no end time when the setting is empty or deserializes to
        /// null.
        /// </summary>
        public static RewardTracker Create()
        {
            string asString = AppSettings.RewardsAsString;

            if (string.IsNullOrEmpty(asString))
            {
                return new RewardTracker();
            }

            RewardTracker rewardTracker = JsonConvert.DeserializeObject<RewardTracker>(asString);

            if (rewardTracker == null)
            {
                return new RewardTracker();
            }

            return rewardTracker;
        }
        #endregion

        #region Public Properties
        public DateTime? AddFreeUntilProjected { get; set; }

        [JsonIgnore]
        public long AdFreeTotalMinutesRemaining
        {
            // Total minutes left, rounded: 90.6 minutes gives 91. Zero when unset or already past.
            get { return AddFreeUntilProjected.HasValue && AddFreeUntilProjected.Value > DateTime.Now ? (long)Math.Round((AddFreeUntilProjected.Value - DateTime.Now).TotalMinutes, 0) : 0; }
        }

        [JsonIgnore]
        public long AdFreeMinutesRemaining
        {
            // Only the minutes part of the span, so 1h30m gives 30.
            get { return AddFreeUntilProjected.HasValue && AddFreeUntilProjected.Value > DateTime.Now ? (AddFreeUntilProjected.Value - DateTime.Now).Minutes : 0; }
        }

        [JsonIgnore]
        public long AdFreeSecondsRemaining
        {
            // Only the seconds part of the span, from 0 to 59.
            get { return AddFreeUntilProjected.HasValue && AddFreeUntilProjected.Value > DateTime.Now ? (AddFreeUntilProjected.Value - DateTime.Now).Seconds : 0; }
        }

        [JsonIgnore]
        public long AdFreeHoursRemaining
        {
            // Whole hours, truncated: 1h59m gives 1.
            get { return AddFreeUntilProjected.HasValue && AddFreeUntilProjected.Value > DateTime.Now ? (int)(AddFreeUntilProjected.Value - DateTime.Now).TotalHours : 0; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Outside code gets instances through Create.
        /// </summary>
        private RewardTracker()
        {
        }
        #endregion

        #region Public Methods
        public void EarnedAdFree(IEventAggregator eventAggregator)
        {
            // A null or past end time restarts from now. Otherwise the new minutes stack on the
            // time still left, so 100 minutes left becomes 460.
            if (AddFreeUntilProjected == null || AddFreeUntilProjected < DateTime.Now)
            {
                //Nothing there or to set in the future? Reset to now.
                this.AddFreeUntilProjected = DateTime.Now;
            }

            //Now  set the begin time at the minutes for an ad free watched.
            DateTime begin = this.AddFreeUntilProjected.Value;
            this.AddFreeUntilProjected = begin.AddMinutes(MinutesAddedPerRewardVideo);

            //Save settings.
            this.Save();

            // Subscribers listen for the "RewardAdded" message with this tracker as sender.
            MessagingCenter.Send(this, "RewardAdded");
        }
        #endregion

        #region Private methods
        private void Save()
        {
            //Save the settings as json. 
            AppSettings.RewardsAsString = JsonConvert.SerializeObject(this);
        }

        private bool UseAdFreeTimeForPremiumAction(PremiumActions premiumAction)
        {
            // Compares against rounded minutes, so 59.6 minutes left counts as 60 and can pay for
            // ImageSearch.
            if (this.AdFreeTotalMinutesRemaining >= _minutesForAction[premiumAction])
            {
                // Spending moves the projected end time earlier by the cost, and the change is
                // saved at once.
                this.AddFreeUntilProjected = AddFreeUntilProjected.Value.AddMinutes(-_minutesForAction[premiumAction]);
                this.Save();

                return true;
            }

            return false;
        }
        #endregion

        #region Public helper methods
        /// <summary>
        /// Checks in order: a bought premium, then ad-free time; the callback runs only when one of
        /// them succeeds.
        /// </summary>
        public bool DoPremiumAction(PremiumActions premiumAction, INavigationService navigationService, Action onPremiumAction = null)
        {
            if (App.HasBoughtPremium)
            {
                onPremiumAction?.Invoke();
                return true;
            }

            if (this.UseAdFreeTimeForPremiumAction(premiumAction))
            {
                onPremiumAction?.Invoke();
                return true;
            }

            //No time to grant access, go to purchase page.
            navigationService.NavigateAsync(Popup.Purchase).ConfigureAwait(false);
            // The navigation is started without being awaited, so false returns before the popup
            // opens.
            return false;
        }
        #endregion
    }
}
