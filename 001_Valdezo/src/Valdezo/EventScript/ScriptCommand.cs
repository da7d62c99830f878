/*
 * Holds one parsed script command: its normalized name, an enable flag, a delay and its own copy
 * of the parameters. It also keeps elapsed time, a delay flag and a line index that are set from
 * outside through properties.
 */
using System.Collections.Generic;
using System.Text;


namespace Valdezo.EventScript
{
    public class ScriptCommand : LantaNor.EventScript.ScriptCommandBase
    {
        protected string command_;
        protected List<string> parameter_ = new List<string>();
        protected float delayTime_;
        protected float elapsedTime_;
        protected int lineIndex_;
        protected bool enable_ = true;
        
        public ScriptCommand()
        {
        }

        public ScriptCommand(string cmdBase, List<string> param)
        {
            // cmdBase needs at least three comma fields. For example, "cmd_WaitFrame_03,0,1.5"
            // yields the name cmd_WaitFrame, enable_ false and a delay of 1.5. Fewer fields throw
            // IndexOutOfRangeException.
            string[] cmdSplit = cmdBase.Split(','); 
            string cmd  = cmdSplit[0];
            string enable = cmdSplit[1];
            string delay  = cmdSplit[2];
            //暫定で名前を分けて対処
//-----------------
            string[] name = cmd.Split("_"[0]);
            StringBuilder sbname = new StringBuilder();
            sbname.Append(name[0]);
            sbname.Append("_");
            sbname.Append(name[1]);
            cmd = sbname.ToString();
//-----------------
            initialize(cmd);
            int isEnable = int.Parse(enable);
            // Only 1 enables the command; any other integer disables it, and non-numeric text
            // makes int.Parse throw.
            if (isEnable == 1)
            {
                enable_ = true;
            }
            else
            {
                enable_ = false;
            }

            delayTime_ = float.Parse(delay, System.Globalization.CultureInfo.InvariantCulture);
            // Copied element by element, so later changes to the caller's list do not reach this
            // command.
            for (int i = 0; i < param.Count; i++)
            {
                parameter_.Add(param[i]);
            }
        }
        
        public string Command
        {
            get
            {
                return( command_ );
            }
        }
        
        public List<string> Parameter
        {
            get
            {
                return( parameter_ );
            }
        }
        public float DelayTime
        {
            get
            {
                return( delayTime_ );
            }
            set
            {
                delayTime_ = value;
            }
        }
        
        public float ElapsedTime
        {
            get
            {
                return( elapsedTime_ );
            }
            set
            {
                elapsedTime_ = value;
            }                
        }
        public int LineIndex
        {
            get
            {
                return( lineIndex_ );
            }
            set
            {
                lineIndex_ = value;
            }        
        }
        public bool DelayTimeFlag{ get; set; }
        
        /// <summary>
        /// Resets the timing fields and sets enable_ back to true, so calling it on a parsed
        /// command discards that command's enable flag and delay.
        /// </summary>
        public void initialize(string cmd)
        {
            enable_ = true;
            delayTime_ = 0f;
            elapsedTime_ = 0f;
            DelayTimeFlag = false;
            command_ = cmd;
        }
    }
}
