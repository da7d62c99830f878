/*
 * Turns a script command name and its parameter list into a command object. It chooses the
 * concrete class from the first two underscore-separated parts of the name and falls back to the
 * plain ScriptCommand for unknown names. It also stamps each command with a shared static counter
 * that advances only when a SetMemberCount command is created, so commands are numbered by how
 * many member-count commands came before them. Clear resets that counter; without it the count
 * carries over from one script into the next.
 */
using System.Collections.Generic;
using System.Text;


using Valdezo.EventScript.Command;


///
///脚本命令创建.
///
public class ScriptCommandFactory
{
    /// <summary>
    /// Static, so it is shared by every caller and keeps its value across scripts until Clear is
    /// called.
    /// </summary>
    private static int LineIndex;
    
    /// <summary>
    /// Holds no instance state; all the work is done through the static members.
    /// </summary>
    public ScriptCommandFactory()
    {
    }
    
    public static void Clear()
    {
        LineIndex = 0;
    }
    
    public static Valdezo.EventScript.ScriptCommand Create( string commandName, List< string > parameter )
    {
        //暫定相应:分别处理名
        //-----------------
        string[] name = commandName.Split("_"[0]);
        StringBuilder sbname = new StringBuilder();
        sbname.Append(name[0]);
        sbname.Append("_");
        sbname.Append(name[1]);
        string cmd = sbname.ToString();
        //-----------------

        Valdezo.EventScript.ScriptCommand command = null;
  
        switch( cmd )
        {
            case "cmd_BeginTitle":         command = new BeginTitle         (commandName, parameter);           break;
            case "cmd_ScriptEnd":          command = new ScriptEnd          (commandName, parameter);           break;
            case "cmd_BeforeTheEnd":       command = new BeforeTheEnd       (commandName, parameter);           break;
            case "cmd_ApiCall":            command = new ApiCall            (commandName, parameter);           break;
            case "cmd_BackStage":          command = new SetBackStage      (commandName, parameter);           break;
            case "cmd_BackStagePosition":  command = new BackStagePosition  (commandName, parameter);           break;
            case "cmd_BackStageMove":      command = new BackStageMove      (commandName, parameter);           break;
            case "cmd_ChangeScene":        command = new ChangeScene        (commandName, parameter);           break;
            // The counter is raised after this command is built but before the stamp below. As a
            // result, the first SetMemberCount itself gets 1, and every command created before it
            // gets 0.
            case "cmd_SetMemberCount":     command = new SetMemberCount     (commandName, parameter);           LineIndex++; break;
            case "cmd_SetCamera":          command = new SetCamera          (commandName, parameter);           break;
            case "cmd_SetCameraWithMotion":command = new SetCameraWithMotion(commandName, parameter);           break;
            case "cmd_SetAvatar":          command = new SetAvatar          (commandName, parameter);           break;
            case "cmd_SetupModelData":     command = new SetupModelData     (commandName, parameter);           break;
            case "cmd_AvatarDisplayOff":   command = new AvatarDisplayOff   (commandName, parameter);           break;
            case "cmd_AvatarDisplayOn":    command = new AvatarDisplayOn    (commandName, parameter);           break;
            case "cmd_AvatarMotion":       command = new AvatarMotion       (commandName, parameter);           break;
            case "cmd_AvatarMotionEnd":    command = new AvatarMotionEnd    (commandName, parameter);           break;
            case "cmd_AvatarEmotion":      command = new AvatarEmotion      (commandName, parameter);           break;
            case "cmd_SetWaitMotion":      command = new SetWaitMotion      (commandName, parameter);           break;
            case "cmd_SetMovePosition":    command = new SetMovePosition    (commandName, parameter);           break;
            case "cmd_SetCharacter":       command = new SetCharacter       (commandName, parameter);           break;
            case "cmd_CharacterDisplayOn": command = new CharacterDisplayOn (commandName, parameter);           break;
            case "cmd_CharacterDisplayOff":command = new CharacterDisplayOff(commandName, parameter);           break;
            case "cmd_CharacterEmotion":   command = new CharacterEmotion   (commandName, parameter);           break;
            case "cmd_SetEffect":          command = new SetEffect          (commandName, parameter);           break;  
            case "cmd_SetLipSync":         command = new SetLipSync         (commandName, parameter);           break;  
            case "cmd_MessageName":        command = new MessageName        (commandName, parameter);           break;
            case "cmd_Message":            command = new Message            (commandName, parameter);           break;
            case "cmd_WaitFrame":          command = new WaitFrame          (commandName, parameter);           break;
            case "cmd_PlayBgm":            command = new PlayBgm            (commandName, parameter);           break;
            case "cmd_PlaySe":             command = new PlaySe             (commandName, parameter);           break;
            case "cmd_PlayVoice":          command = new PlayVoice          (commandName, parameter);           break;
            case "cmd_SetTutorial":        command = new SetTutorial        (commandName, parameter);           break;
            case "cmd_DisplayMenuObject":  command = new DisplayMenuObject  (commandName, parameter);           break;
            case "cmd_SpecialCampaignAnimation":   command = new SetCampaignAnimation(commandName, parameter);           break;
            case "cmd_MoveCamera":         command = new SetMoveCamera      (commandName, parameter);           break;
            case "cmd_SetAllLipSync":      command = new SetAllLipSync      (commandName, parameter);           break;
            case "cmd_SetCameraUsedAnimationClip":         command = new SetCameraUsedAnimationClip        (commandName, parameter);           break;
                
            default:
                // Any unmatched key becomes a plain ScriptCommand built from the same arguments.
                // This includes a name with a single underscore, such as "cmd_PlaySe,1,0.0", whose
                // key keeps the comma fields and so matches no case.
                command = new Valdezo.EventScript.ScriptCommand(commandName, parameter );
                break;
        }       
        
        
        // Every command, matched or not, gets the counter value that is current when it is
        // created.
        command.LineIndex = LineIndex;
        
        return( command );
    }
}
