/*
 * Serializable pair of a button-group name and an away flag, both set by the constructor.
 */
using System;



[Serializable]
public class DellayedCommand {

    public string Saved_Buttongroup;

    public bool Saved_Away;



    public DellayedCommand(String S_Buttongroup, bool S_Away)
    {

        this.Saved_Buttongroup = S_Buttongroup;
        this.Saved_Away = S_Away;

    }
}
