/*
 * Holds the indexing options the window binds to. Each setter copies its value into the user
 * settings and raises a change notification through base_vm's OnPropertyChanged. The constructor
 * reloads the saved options. StartIndex passes them to the model's single-pick or group mode,
 * depending on Auto_Index_Checked.
 */
using System;
using System.Collections.Generic;
using UI_Functions;
namespace Auto_Indexer
{
    public class autoindex_viewmodel :base_vm
    {
        #region fields
        /// <summary>
        /// These backing fields mirror the same-named entries in Properties.Settings. They are
        /// filled through the property setters in the constructor.
        /// </summary>
        private int starting_index = 0;
        private int digits = 0;
        private int step = 0;
        private string attribute;
        private List<string> all_directions;
        private string selected_direction;
        private bool auto_index_checked;
        private bool overwrite_checked;
        #endregion
        #region properties
        /// <summary>
        /// StartingIndex, Digits, Step and TargetAttribute update Settings.Default in memory only;
        /// no Save call is made in these setters.
        /// </summary>
        public int StartingIndex { get => starting_index; set 
            { 
                this.starting_index = value;
                Properties.Settings.Default.StartIndex = value;
                OnPropertyChanged("StartingIndex"); 
            } 
        }

        public int Digits { get => digits; set 
            {
                this.digits = value;
                Properties.Settings.Default.Digits = value;
                OnPropertyChanged("Digits");
            }
        }
        public int Step { get => step; set
            {
                this.step = value;
                Properties.Settings.Default.Step = value;
                OnPropertyChanged("Step");
            }
        }

        public string TargetAttribute { get => attribute; set
            {
                this.attribute = value;
                Properties.Settings.Default.Attribute = value;
                OnPropertyChanged("TargetAttribute");
            }
        }

        /// <summary>
        /// This setter saves the settings file immediately, which also writes any pending values
        /// from the setters that do not save.
        /// </summary>
        public bool Auto_Index_Checked {  get => auto_index_checked; set 
            {
                auto_index_checked = value;
                Properties.Settings.Default.auto_index_checked = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("Auto_Index_Checked");
            } 
        }
        public string Selected_Direction 
        { 
            get => this.selected_direction; 
            set 
            { 
                this.selected_direction = value;
                Properties.Settings.Default.selected_direction = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("Selected_Direction");
            }
        }
        public List<string> All_Directions { get => all_directions; set 
            {
                this.all_directions = value;
                OnPropertyChanged("All_Directions");
            } 
        }

        public bool IsOverwrite
        { 
            get => overwrite_checked; 
            set
            {
                overwrite_checked = value;
                Properties.Settings.Default.overwrite_checked = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("IsOverwrite");
            }
        }
        #endregion
        /// <summary>
        /// Every assignment here goes through a setter, so each loaded value is written back into
        /// settings. The setters that save do so during construction.
        /// </summary>
        public autoindex_viewmodel()
        {
            StartingIndex = Properties.Settings.Default.StartIndex;
            Step = Properties.Settings.Default.Step;
            Digits = Properties.Settings.Default.Digits;
            TargetAttribute = Properties.Settings.Default.Attribute;
            Auto_Index_Checked = Properties.Settings.Default.auto_index_checked;
            // The choices come straight from the Direction names, so any selected item parses back
            // in StartIndex.
            All_Directions = new List<string>(Enum.GetNames(typeof(Direction)));
            Selected_Direction = Properties.Settings.Default.selected_direction;
            // A missing or blank saved direction falls back to Right.
            if (String.IsNullOrWhiteSpace(Selected_Direction))
            {
                Selected_Direction = Enum.GetName(typeof(Direction), Direction.Right);
            }
            // Overwrite always starts on, whatever overwrite_checked held last time, and the
            // setter saves that true value.
            IsOverwrite = true;
        }

        /// <summary>
        /// The checkbox chooses the mode: group indexing along the selected direction, or one block
        /// per pick.
        /// </summary>
        public void StartIndex()
        {
            if (Auto_Index_Checked)
            {
                Direction dir;
                // TryParse here is case-sensitive, so a saved name that does not exactly match a
                // Direction member reports an error instead of indexing.
                if (!Enum.TryParse<Direction>(Selected_Direction, out dir))
                {
                    autoindex_model.UI_Error("Direction is not propertly set");
                    return;
                }
                autoindex_model.StartGroupIndex(StartingIndex, Step, Digits, TargetAttribute, dir, IsOverwrite);

            }
            else
            {
                autoindex_model.StartIndex(StartingIndex, Step, Digits, TargetAttribute, IsOverwrite);
            }
        }

    }
}
