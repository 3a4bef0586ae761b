/*
 * Exposes the stored options as typed properties over the base settings store, each with a default
 * for when no value is saved. Every setter writes through getsave and then calls ReLazy, which
 * replaces each Lazy wrapper so the next Value read goes back to the store. The plain properties
 * call getread on each access.
 */
using CsApp.Model.DB;
using System;

namespace OnlineLog.Model
{
    public class Settings: CsApp.Model.Settings
    {
        //-----------------------------------------
        // Ленивый интерфейс настроек
        public Lazy<bool> INFO_SOUND_LAZY;
        /// <summary>
        /// Each Lazy reads its property once, on the first Value read, and keeps that result until
        /// ReLazy swaps in a new wrapper. For example, after LOG_HOURS is set to 48, the next
        /// GetOldHits uses 48.
        /// </summary>
        public Lazy<bool> INFO_POPUP_LAZY;
        public Lazy<int> LOG_HOURS_LAZY;
        public Lazy<bool> POWER_LAZY;
        public Lazy<string> ID_LAZY;

        public Settings(UserDb userDb):base(userDb)
        {
            // The wrappers must exist before anyone reads a Lazy field, so ReLazy runs in the
            // constructor.
            ReLazy();
        }

        public override void ReLazy()
        {
            INFO_SOUND_LAZY = new Lazy<bool> (() => INFO_SOUND);
            INFO_POPUP_LAZY = new Lazy<bool>(() => INFO_POPUP);

            LOG_HOURS_LAZY = new Lazy<int>(() => LOG_HOURS);

            POWER_LAZY = new Lazy<bool>(() => POWER);

            ID_LAZY = new Lazy<string>(() => ID);
        }
        //-----------------------------------------

        private string F_POWER = "Power";
        private string F_LOG_HOURS = "LogHours";
        private string F_INFO_SOUND = "InfoSound";
        private string F_INFO_POPUP = "InfoPopup";
        private string F_ID = "ID";

        public string ID
        {
            get
            {
                // An unset ID is sent as it is in the greeting on connect.
                return getread(F_ID, "");
            }

            set
            {
                getsave(F_ID, "").SimpleSet(value);
                ReLazy();
            }
        }

        public bool POWER
        {
            get
            {
                // The default is false, so a fresh install stays disconnected until the user turns
                // power on.
                return getread(F_POWER, "false");
            }

            set
            {
                getsave(F_POWER, "false").SimpleSet(value);
                ReLazy();
            }
        }

        public int LOG_HOURS
        {
            get
            {
                // Hits are kept for 24 hours by default.
                return getread(F_LOG_HOURS, "24");
            }

            set
            {
                getsave(F_LOG_HOURS, "24").SimpleSet(value);
                ReLazy();
            }
        }

        public bool INFO_SOUND
        {
            get
            {
                return getread(F_INFO_SOUND, "true");
            }

            set
            {
                getsave(F_INFO_SOUND, "true").SimpleSet(value);
                ReLazy();
            }
        }

        public bool INFO_POPUP
        {
            get
            {
                return getread(F_INFO_POPUP, "true");
            }

            set
            {
                getsave(F_INFO_POPUP, "true").SimpleSet(value);
                ReLazy();
            }
        }
    }
}
