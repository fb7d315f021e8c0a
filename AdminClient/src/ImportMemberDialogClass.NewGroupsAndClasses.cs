/*
 * Creates group accounts (type "18") and class accounts (type "19") on the Webweaver web service
 * from lists of names, and records what the server sends back. Each method builds one batched
 * request as a jagged string array and sends it through WebServiceCallerClass. The array holds
 * three header commands (session, serialized output, focus on the institution's administration
 * object), then one add_user command per name. Each created entry in the reply becomes a
 * WebweaverUserClass, which is added both to MainForm.WebweaverUserList and to the form's
 * NewCreatedGroupsOrClassesList. ERROR and FATAL answers append a prefixed message to
 * ErrorLogList. Partial answers (RETRY, RESUME) trim the handled names from the front and repeat
 * by recursion until a pass creates nothing more; InsertNewGroupsAndClasses does this for both
 * form lists at once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using Webweaver;
using WebweaverInterface;
using Plugin;

namespace AdminClient
{
    public partial class ImportMemberDialogClass : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sends one add_user command of type "18" for each entry in NewGroupList and registers the
        /// entries the server reports back. The list is changed in place: on RETRY or RESUME,
        /// handled names are removed from its front before the recursive call. Failures anywhere in
        /// the body end in the connection-failure message box, not in an exception to the caller.
        /// </summary>
        private void InsertNewGroups(ArrayList NewGroupList)
        {
            HandleWebWeaverWebServiceResponseClass ResponsObj = null;

            try
            {
                String[][][] webServiceRequestObject = null;

                // The row count is three header commands plus one per name. For two names the
                // array has five rows, indexes 0 to 4, and name i lands at row 3 + i. An empty
                // list still sends the three header rows alone.
                webServiceRequestObject = new String[3 + NewGroupList.Count][][];

                // Each row is an array of key/value pairs. The first pair names the method and the
                // remaining pairs are its arguments, so the focus row needs three pairs and the
                // other headers two.
                webServiceRequestObject[0] = new String[2][];
                webServiceRequestObject[1] = new String[2][];
                webServiceRequestObject[2] = new String[3][];

                webServiceRequestObject[0][0] = new String[2];
                webServiceRequestObject[0][0][0] = "method";
                webServiceRequestObject[0][0][1] = "set_session";

                webServiceRequestObject[0][1] = new String[2];
                webServiceRequestObject[0][1][0] = "session_id";
                // The session id is read from MainForm.WebweaverConfiguration on every call,
                // including each recursive retry, so each level sends whatever value is current
                // then.
                webServiceRequestObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                webServiceRequestObject[1][0] = new String[2];
                webServiceRequestObject[1][0][0] = "method";
                webServiceRequestObject[1][0][1] = "set_options";

                // Asks the service for serialized output. The reply is later cast straight to a
                // Hashtable.
                webServiceRequestObject[1][1] = new String[2];
                webServiceRequestObject[1][1][0] = "output";
                webServiceRequestObject[1][1][1] = "serialized";


                webServiceRequestObject[2][0] = new String[2];
                webServiceRequestObject[2][0][0] = "method";
                webServiceRequestObject[2][0][1] = "set_focus";

                webServiceRequestObject[2][1] = new String[2];
                webServiceRequestObject[2][1][0] = "login";
                // The focus row pairs the institution login from PluginClass with the
                // "administration" object. The add_user rows after it come in the same request.
                webServiceRequestObject[2][1][1] = PluginClass.Institution;

                webServiceRequestObject[2][2] = new String[2];
                webServiceRequestObject[2][2][0] = "object";
                webServiceRequestObject[2][2][1] = "administration";


                // Rows follow list order. The retry path below removes names from the front of
                // this same list by count.
                for (Int32 GroupID = 0; GroupID <= NewGroupList.Count - 1; GroupID++)
                {
                    // ToString accepts any element type, but the resulting text must contain "@".
                    String GroupName = NewGroupList[GroupID].ToString();

                    webServiceRequestObject[3 + GroupID] = new String[3][];

                    webServiceRequestObject[3 + GroupID][0] = new String[2];
                    webServiceRequestObject[3 + GroupID][0][0] = "method";
                    webServiceRequestObject[3 + GroupID][0][1] = "add_user";

                    webServiceRequestObject[3 + GroupID][1] = new String[2];
                    webServiceRequestObject[3 + GroupID][1][0] = "user_name";
                    // Only the text before the first "@" is sent as user_name; a name "abc@..."
                    // gives "abc". Without "@", IndexOf returns -1 and Substring throws. Nothing
                    // is then sent, and the outer catch shows the connection-failure box.
                    webServiceRequestObject[3 + GroupID][1][1] = GroupName.Substring(0, GroupName.IndexOf("@"));

                    webServiceRequestObject[3 + GroupID][2] = new String[2];
                    webServiceRequestObject[3 + GroupID][2][0] = "type";
                    webServiceRequestObject[3 + GroupID][2][1] = "18"; // 18 entspricht einer Gruppe
                }

                WebServiceCallerClass WSCC = new WebServiceCallerClass();
                // The raw result is cast to Hashtable before wrapping. A result of any other type
                // throws InvalidCastException, which the outer catch reports as a connection
                // failure.
                ResponsObj = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WSCC.RequestFunctionFromWebServiceResultObject(webServiceRequestObject));

                // Equals with a boxed true matches only a boolean true result. String status
                // values such as "RETRY" fall through to the else branch. On this path the passed
                // list is left unchanged.
                if (ResponsObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    Hashtable EntryHashTable = null;
                    String EntryHashTableName = null;

                    // Probes keys user_0 through user_(n-1), where n counts every returned
                    // parameter, not only user entries. Each probe has its own try, so a probe
                    // that throws is skipped and the loop moves to the next index.
                    for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                    {
                        try
                        {
                            // Only values whose runtime type name is exactly
                            // System.Collections.Hashtable count as created entries. Because the
                            // full type name is compared as a string, a subclass would not match.
                            if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                EntryHashTableName = "user_" + UserIterrator;
                                EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                // The same object goes into both lists: MainForm's global user
                                // list, and this dialog's list of new groups and classes, which
                                // InsertNewClasses and InsertNewGroupsAndClasses also fill.
                                MainForm.WebweaverUserList.Add(UserObj);
                                NewCreatedGroupsOrClassesList.Add(UserObj);
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
                else
                {
                    // RETRY and RESUME are handled identically here. Any other status skips this
                    // block.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("RETRY") || ResponsObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // ansonsten versuch die aktion erneut auszuführen wenn recoverable.
                        Hashtable EntryHashTable = null;
                        String EntryHashTableName = null;
                        // Counts the entries registered from this response. The count decides both
                        // how many names are trimmed from the front of NewGroupList and whether to
                        // recurse.
                        Int32 InsertedUserCount = 0;
                        for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                        {
                            try
                            {
                                if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                {
                                    EntryHashTableName = "user_" + UserIterrator;
                                    // Incremented before the cast and the constructor. An entry
                                    // whose WebweaverUserClass construction throws is therefore
                                    // still counted, and its name is still trimmed.
                                    InsertedUserCount = InsertedUserCount + 1;

                                    EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                    WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                    MainForm.WebweaverUserList.Add(UserObj);
                                    NewCreatedGroupsOrClassesList.Add(UserObj);
                                }
                            }
                            catch (Exception e)
                            {

                            }
                        }

                        // lösche gruppen aus collection
                        NewGroupList.RemoveRange(0, InsertedUserCount);
                        // The recursive call builds a fresh request with its own session and focus
                        // header from the shortened list. It keeps going as long as the result
                        // stays RETRY or RESUME with new entries. NewGroupList is the caller's own ArrayList, so
                        // after this the caller sees only the names that were not processed.
                        if (InsertedUserCount > 0)
                            InsertNewGroups(NewGroupList);
                    }

                    // ResponsObj is local to this call, so a recursive call above does not change
                    // the value tested here. Since result holds one value, at most one of the
                    // status blocks runs.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // The error field is cast to String. A non-string value throws and ends in
                        // the connection-failure box instead of a log entry.
                        String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                        // The "GROUP - " prefix separates these entries in ErrorLogList from
                        // "CLASS - " ones. The text comes from WebweaverErrorMessagesClass for the
                        // server's error id.
                        String ErrorMessage = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                        ErrorLogList.Add(ErrorMessage);
                    }

                    // FATAL is logged exactly like ERROR. Neither case retries or stops the
                    // dialog.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                        String ErrorMessage = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                        ErrorLogList.Add(ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // A bad name, a failed call or an unexpected reply all end here. Entries already
                // added to MainForm.WebweaverUserList and NewCreatedGroupsOrClassesList before the
                // failure stay there.
                WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(MainForm));
                MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This ends only the current level. If reached inside a recursive call, the outer
                // call resumes with its ERROR/FATAL checks, which do not match its own
                // RETRY/RESUME result.
                return;
            }
        }

        /// <summary>
        /// Same request building and reply handling as InsertNewGroups, but each add_user row
        /// carries type "19" and log entries are prefixed "CLASS - ". It shares
        /// NewCreatedGroupsOrClassesList with the group methods, so after both run that list mixes
        /// groups and classes.
        /// </summary>
        private void InsertNewClasses(ArrayList NewClassesList)
        {
            //Email ist Username von einer Class!
            HandleWebWeaverWebServiceResponseClass ResponsObj = null;

            try
            {
                String[][][] webServiceRequestObject = null;

                // Three header rows plus one add_user row per class. For three classes, rows 3, 4
                // and 5 hold them.
                webServiceRequestObject = new String[3 + NewClassesList.Count][][];

                webServiceRequestObject[0] = new String[2][];
                webServiceRequestObject[1] = new String[2][];
                webServiceRequestObject[2] = new String[3][];

                webServiceRequestObject[0][0] = new String[2];
                webServiceRequestObject[0][0][0] = "method";
                webServiceRequestObject[0][0][1] = "set_session";

                webServiceRequestObject[0][1] = new String[2];
                webServiceRequestObject[0][1][0] = "session_id";
                webServiceRequestObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                webServiceRequestObject[1][0] = new String[2];
                webServiceRequestObject[1][0][0] = "method";
                webServiceRequestObject[1][0][1] = "set_options";

                webServiceRequestObject[1][1] = new String[2];
                webServiceRequestObject[1][1][0] = "output";
                webServiceRequestObject[1][1][1] = "serialized";


                webServiceRequestObject[2][0] = new String[2];
                webServiceRequestObject[2][0][0] = "method";
                webServiceRequestObject[2][0][1] = "set_focus";

                webServiceRequestObject[2][1] = new String[2];
                webServiceRequestObject[2][1][0] = "login";
                // Same focus as the group request: the institution login with the administration
                // object.
                webServiceRequestObject[2][1][1] = PluginClass.Institution;

                webServiceRequestObject[2][2] = new String[2];
                webServiceRequestObject[2][2][0] = "object";
                webServiceRequestObject[2][2][1] = "administration";


                // Rows keep list order. The RETRY/RESUME path trims NewClassesList from its front
                // by the number of created entries.
                for (Int32 ClassID = 0; ClassID <= NewClassesList.Count - 1; ClassID++)
                {
                    String ClassName = NewClassesList[ClassID].ToString();

                    webServiceRequestObject[3 + ClassID] = new String[3][];

                    webServiceRequestObject[3 + ClassID][0] = new String[2];
                    webServiceRequestObject[3 + ClassID][0][0] = "method";
                    webServiceRequestObject[3 + ClassID][0][1] = "add_user";

                    webServiceRequestObject[3 + ClassID][1] = new String[2];
                    webServiceRequestObject[3 + ClassID][1][0] = "user_name";
                    // The part before the first "@" becomes user_name. A name without "@" throws
                    // here, and the whole batch goes unsent into the outer catch.
                    webServiceRequestObject[3 + ClassID][1][1] = ClassName.Substring(0, ClassName.IndexOf("@"));

                    webServiceRequestObject[3 + ClassID][2] = new String[2];
                    webServiceRequestObject[3 + ClassID][2][0] = "type";
                    webServiceRequestObject[3 + ClassID][2][1] = "19"; // 19 entspricht einer Class
                }

                WebServiceCallerClass WSCC = new WebServiceCallerClass();
                // A result that is not a Hashtable fails this cast and is reported through the
                // outer catch.
                ResponsObj = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WSCC.RequestFunctionFromWebServiceResultObject(webServiceRequestObject));

                // Only a boolean true finishes the work in one pass. NewClassesList is not trimmed
                // on this path.
                if (ResponsObj.GetParameterValueFromHashTable("result").Equals(true))
                {
                    Hashtable EntryHashTable = null;
                    String EntryHashTableName = null;

                    // Same probe of user_0 to user_(n-1) as in InsertNewGroups. Each index is
                    // guarded by its own try.
                    for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                    {
                        try
                        {
                            if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                            {
                                EntryHashTableName = "user_" + UserIterrator;
                                EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                MainForm.WebweaverUserList.Add(UserObj);
                                NewCreatedGroupsOrClassesList.Add(UserObj);
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
                else
                {
                    // RETRY and RESUME share this path. ERROR, FATAL and any other status skip it.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("RETRY") || ResponsObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                    {
                        // ansonsten versuch die aktion erneut auszuführen wenn recoverable.
                        Hashtable EntryHashTable = null;
                        String EntryHashTableName = null;
                        // Local to this call, so each recursion level trims only what its own
                        // reply reported. A level that creates nothing stops the recursion.
                        Int32 InsertedUserCount = 0;
                        for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                        {
                            try
                            {
                                if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                {
                                    EntryHashTableName = "user_" + UserIterrator;
                                    // Counted before the entry is built, so a failing constructor
                                    // still trims one name.
                                    InsertedUserCount = InsertedUserCount + 1;

                                    EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                    WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                    MainForm.WebweaverUserList.Add(UserObj);
                                    NewCreatedGroupsOrClassesList.Add(UserObj);
                                }
                            }
                            catch (Exception e)
                            {

                            }
                        }

                        // lösche gruppen aus collection
                        NewClassesList.RemoveRange(0, InsertedUserCount);
                        // Recursion continues while the server answers RETRY or RESUME and creates entries. Each level
                        // sends a complete request with its own header.
                        if (InsertedUserCount > 0)
                            InsertNewClasses(NewClassesList);
                    }

                    // ERROR and FATAL each log one "CLASS - " message built from the server's
                    // error id.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                    {
                        // A non-string error value throws here and is reported as a connection
                        // failure instead of being logged.
                        String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                        String ErrorMessage = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                        ErrorLogList.Add(ErrorMessage);
                    }

                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                    {
                        String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                        String ErrorMessage = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                        ErrorLogList.Add(ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the Admin.ConnectionFailure strings from MainForm's resources. Entries
                // registered before the failure are kept.
                WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(MainForm));
                MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Works on the form fields NotAvaiableClassesArrayList and NotAvaiableGroupsArrayList
        /// instead of parameters. It sends one class batch, then one group batch, then recurses on
        /// what partial answers left over. The class section's catch does not return, so a class
        /// failure does not stop the group section. Unlike the single-type methods, the
        /// partial-answer paths here only count created entries. Trimming and repeating happen
        /// once, at the end, based on both counts.
        /// </summary>
        private void InsertNewGroupsAndClasses()
        {
            HandleWebWeaverWebServiceResponseClass ResponsObj = null;

            // Classes created under RETRY or RESUME. It stays 0 when the class call succeeds
            // fully, fails, or is skipped.
            Int32 InsertedUserCount = 0;
            // Groups created under RETRY only. A group RESUME is logged as an error and leaves
            // this at 0.
            Int32 InsertedGroupCount = 0;

            // An empty class list skips the class request entirely.
            if (NotAvaiableClassesArrayList.Count > 0)
            {
                #region Classes insert
                try
                {
                    String[][][] webServiceRequestObject = null;

                    // Same layout as the other methods: three header rows plus one row per class
                    // name.
                    webServiceRequestObject = new String[3 + NotAvaiableClassesArrayList.Count][][];

                    webServiceRequestObject[0] = new String[2][];
                    webServiceRequestObject[1] = new String[2][];
                    webServiceRequestObject[2] = new String[3][];

                    webServiceRequestObject[0][0] = new String[2];
                    webServiceRequestObject[0][0][0] = "method";
                    webServiceRequestObject[0][0][1] = "set_session";

                    webServiceRequestObject[0][1] = new String[2];
                    webServiceRequestObject[0][1][0] = "session_id";
                    webServiceRequestObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                    webServiceRequestObject[1][0] = new String[2];
                    webServiceRequestObject[1][0][0] = "method";
                    webServiceRequestObject[1][0][1] = "set_options";

                    webServiceRequestObject[1][1] = new String[2];
                    webServiceRequestObject[1][1][0] = "output";
                    webServiceRequestObject[1][1][1] = "serialized";


                    webServiceRequestObject[2][0] = new String[2];
                    webServiceRequestObject[2][0][0] = "method";
                    webServiceRequestObject[2][0][1] = "set_focus";

                    webServiceRequestObject[2][1] = new String[2];
                    webServiceRequestObject[2][1][0] = "login";
                    webServiceRequestObject[2][1][1] = PluginClass.Institution;

                    webServiceRequestObject[2][2] = new String[2];
                    webServiceRequestObject[2][2][0] = "object";
                    webServiceRequestObject[2][2][1] = "administration";


                    for (Int32 ClassID = 0; ClassID <= NotAvaiableClassesArrayList.Count - 1; ClassID++)
                    {
                        // The direct cast to String throws InvalidCastException for a non-string
                        // element. The catch below reports it, and the group section still runs.
                        String ClassName = (String)NotAvaiableClassesArrayList[ClassID];

                        webServiceRequestObject[3 + ClassID] = new String[3][];

                        webServiceRequestObject[3 + ClassID][0] = new String[2];
                        webServiceRequestObject[3 + ClassID][0][0] = "method";
                        webServiceRequestObject[3 + ClassID][0][1] = "add_user";

                        webServiceRequestObject[3 + ClassID][1] = new String[2];
                        webServiceRequestObject[3 + ClassID][1][0] = "user_name";
                        // Only the text before "@" is sent. A missing "@" throws and aborts the
                        // whole class batch.
                        webServiceRequestObject[3 + ClassID][1][1] = ClassName.Substring(0, ClassName.IndexOf("@"));

                        webServiceRequestObject[3 + ClassID][2] = new String[2];
                        webServiceRequestObject[3 + ClassID][2][0] = "type";
                        webServiceRequestObject[3 + ClassID][2][1] = "19"; // 19 entspricht einer Class
                    }

                    WebServiceCallerClass WSCC = new WebServiceCallerClass();
                    // A non-Hashtable result fails this cast and is handled by this section's
                    // catch.
                    ResponsObj = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WSCC.RequestFunctionFromWebServiceResultObject(webServiceRequestObject));

                    // On full success the class list is emptied further down, so a later recursion
                    // for groups sends no class batch.
                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals(true))
                    {
                        Hashtable EntryHashTable = null;
                        String EntryHashTableName = null;

                        for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                        {
                            try
                            {
                                if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                {
                                    EntryHashTableName = "user_" + UserIterrator;
                                    EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                    WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                    MainForm.WebweaverUserList.Add(UserObj);
                                    NewCreatedGroupsOrClassesList.Add(UserObj);
                                }
                            }
                            catch (Exception e)
                            {

                            }
                        }

                        // Shows the count in a message box without caption. The count covers
                        // everything added to NewCreatedGroupsOrClassesList so far, not just this
                        // batch.
                        MessageBox.Show(NewCreatedGroupsOrClassesList.Count.ToString());
                        // Cleared in place, which keeps these classes from being resent if the
                        // method recurses for groups.
                        NotAvaiableClassesArrayList.Clear();
                    }
                    else
                    {
                        // In this section RETRY and RESUME collect the created entries. The counter they
                        // fill is used after the group section.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("RETRY") || ResponsObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                        {
                            // ansonsten versuch die aktion erneut auszuführen wenn recoverable.
                            Hashtable EntryHashTable = null;
                            String EntryHashTableName = null;

                            for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                            {
                                try
                                {
                                    if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                    {
                                        EntryHashTableName = "user_" + UserIterrator;
                                        // Increments before the entry is built, so a failing
                                        // constructor still counts. The list itself is not trimmed
                                        // here.
                                        InsertedUserCount = InsertedUserCount + 1;

                                        EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                        WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                        MainForm.WebweaverUserList.Add(UserObj);
                                        NewCreatedGroupsOrClassesList.Add(UserObj);
                                    }
                                }
                                catch (Exception e)
                                {

                                }
                            }
                        }

                        // ERROR and FATAL leave InsertedUserCount at 0, so the class names stay in
                        // the field. Whether they are sent again depends on the group outcome at
                        // the end.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                        {
                            String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                            String ErrorMessage = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                            ErrorLogList.Add(ErrorMessage);
                        }

                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                        {
                            String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                            String ErrorMessage = "CLASS - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                            ErrorLogList.Add(ErrorMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // No return here, unlike the single-type methods. Execution continues with the
                    // group section, and the recursion checks at the end still run.
                    WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(MainForm));
                    MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }

            // The group batch is sent only when there are groups left to insert.
            if (NotAvaiableGroupsArrayList.Count > 0)
            {
                #region Groups insert

                // insert Groups ***********************************
                ResponsObj = null;

                try
                {
                    String[][][] webServiceRequestObject = null;

                    // Three header rows plus one row per remaining group name.
                    webServiceRequestObject = new String[3 + NotAvaiableGroupsArrayList.Count][][];

                    webServiceRequestObject[0] = new String[2][];
                    webServiceRequestObject[1] = new String[2][];
                    webServiceRequestObject[2] = new String[3][];

                    webServiceRequestObject[0][0] = new String[2];
                    webServiceRequestObject[0][0][0] = "method";
                    webServiceRequestObject[0][0][1] = "set_session";

                    webServiceRequestObject[0][1] = new String[2];
                    webServiceRequestObject[0][1][0] = "session_id";
                    webServiceRequestObject[0][1][1] = MainForm.WebweaverConfiguration.SessionId;


                    webServiceRequestObject[1][0] = new String[2];
                    webServiceRequestObject[1][0][0] = "method";
                    webServiceRequestObject[1][0][1] = "set_options";

                    webServiceRequestObject[1][1] = new String[2];
                    webServiceRequestObject[1][1][0] = "output";
                    webServiceRequestObject[1][1][1] = "serialized";


                    webServiceRequestObject[2][0] = new String[2];
                    webServiceRequestObject[2][0][0] = "method";
                    webServiceRequestObject[2][0][1] = "set_focus";

                    webServiceRequestObject[2][1] = new String[2];
                    webServiceRequestObject[2][1][0] = "login";
                    webServiceRequestObject[2][1][1] = PluginClass.Institution;

                    webServiceRequestObject[2][2] = new String[2];
                    webServiceRequestObject[2][2][0] = "object";
                    webServiceRequestObject[2][2][1] = "administration";

                    for (Int32 GroupID = 0; GroupID <= NotAvaiableGroupsArrayList.Count - 1; GroupID++)
                    {
                        // A non-string element throws here, and this section's catch reports it.
                        String GroupName = (String)NotAvaiableGroupsArrayList[GroupID];

                        webServiceRequestObject[3 + GroupID] = new String[3][];

                        webServiceRequestObject[3 + GroupID][0] = new String[2];
                        webServiceRequestObject[3 + GroupID][0][0] = "method";
                        webServiceRequestObject[3 + GroupID][0][1] = "add_user";

                        webServiceRequestObject[3 + GroupID][1] = new String[2];
                        webServiceRequestObject[3 + GroupID][1][0] = "user_name";
                        // Only the part before "@" is sent. Without "@" the whole group batch is
                        // aborted.
                        webServiceRequestObject[3 + GroupID][1][1] = GroupName.Substring(0, GroupName.IndexOf("@"));

                        webServiceRequestObject[3 + GroupID][2] = new String[2];
                        webServiceRequestObject[3 + GroupID][2][0] = "type";
                        webServiceRequestObject[3 + GroupID][2][1] = "18"; // 18 entspricht einer Gruppe
                    }

                    WebServiceCallerClass WSCC = new WebServiceCallerClass();
                    // A result that is not a Hashtable fails this cast and goes to this section's
                    // catch.
                    ResponsObj = new HandleWebWeaverWebServiceResponseClass((System.Collections.Hashtable)WSCC.RequestFunctionFromWebServiceResultObject(webServiceRequestObject));

                    if (ResponsObj.GetParameterValueFromHashTable("result").Equals(true))
                    {
                        Hashtable EntryHashTable = null;
                        String EntryHashTableName = null;

                        for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                        {
                            try
                            {
                                if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                {
                                    EntryHashTableName = "user_" + UserIterrator;
                                    EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                    WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                    MainForm.WebweaverUserList.Add(UserObj);
                                    NewCreatedGroupsOrClassesList.Add(UserObj);
                                }
                            }
                            catch (Exception e)
                            {

                            }
                        }

                        // Emptying the group list on success keeps later recursion levels from
                        // sending these groups again.
                        NotAvaiableGroupsArrayList.Clear();
                    }
                    else
                    {
                        // Only RETRY counts created groups in this section; the class section also
                        // accepts RESUME here.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("RETRY"))
                        {
                            // ansonsten versuch die aktion erneut auszuführen wenn recoverable.
                            Hashtable EntryHashTable = null;
                            String EntryHashTableName = null;

                            for (Int32 UserIterrator = 0; UserIterrator <= ResponsObj.GetNumberOfReturnedParameters() - 1; UserIterrator++)
                            {
                                try
                                {
                                    if (ResponsObj.GetParameterValueFromHashTable("user_" + UserIterrator).GetType().ToString().Equals("System.Collections.Hashtable"))
                                    {
                                        EntryHashTableName = "user_" + UserIterrator;
                                        // Counted before the cast and the constructor, so an entry
                                        // that fails to build still trims one group name.
                                        InsertedGroupCount = InsertedGroupCount + 1;

                                        EntryHashTable = (System.Collections.Hashtable)ResponsObj.GetParameterValueFromHashTable(EntryHashTableName);

                                        WebweaverUserClass UserObj = new WebweaverUserClass(EntryHashTable);

                                        MainForm.WebweaverUserList.Add(UserObj);
                                        NewCreatedGroupsOrClassesList.Add(UserObj);
                                    }
                                }
                                catch (Exception e)
                                {

                                }
                            }
                        }

                        // For groups, RESUME takes the error path. The server's error id is logged
                        // with the "GROUP - " prefix, nothing from this reply is registered, and
                        // InsertedGroupCount stays 0.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("RESUME"))
                        {
                            String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                            String ErrorMessage = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                            ErrorLogList.Add(ErrorMessage);
                        }

                        // ERROR logs one "GROUP - " entry and leaves the group list untouched.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("ERROR"))
                        {
                            String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                            String ErrorMessage = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                            ErrorLogList.Add(ErrorMessage);
                        }

                        // FATAL is logged the same way as ERROR.
                        if (ResponsObj.GetParameterValueFromHashTable("result").Equals("FATAL"))
                        {
                            String ErrorID = (System.String)ResponsObj.GetParameterValueFromHashTable("error");
                            String ErrorMessage = "GROUP - " + WebweaverErrorMessagesClass.GetErrorMessage(ErrorID);
                            ErrorLogList.Add(ErrorMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // After a group failure the counters keep the values set so far, so a class
                    // RETRY/RESUME count can still trigger the recursion below.
                    WebweaverResourcesClass resources = new WebweaverResourcesClass(typeof(MainForm));
                    MessageBox.Show(resources.GetString("Admin.ConnectionFailure.Text"), resources.GetString("Admin.ConnectionFailure.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                #endregion
            }

                // start again with what was different ...
                // if resolve is successfull inserted Users equals zero
                if (InsertedGroupCount > 0 && InsertedUserCount.Equals(0))
                {
                    // Groups were partly created and classes were not. For example, with 5 groups,
                    // RETRY creating 2, and classes ending in ERROR, the next level sends the
                    // remaining 3 groups and no classes, and those class names are dropped. This
                    // RemoveRange is outside both try blocks, so a count above the list size
                    // throws to the caller.
                    NotAvaiableGroupsArrayList.RemoveRange(0, InsertedGroupCount);
                    // A new empty list replaces the class field, so the next level skips the class
                    // request.
                    NotAvaiableClassesArrayList = new ArrayList();
                    // The whole method repeats on the shortened fields. It stops at a level where
                    // neither counter rises above 0.
                    InsertNewGroupsAndClasses();
                }

                // if resolve is successfull inserted Groups equals zero
                if (InsertedGroupCount.Equals(0) && InsertedUserCount > 0)
                {
                    // Mirror case: classes were partly created and groups were not, so only the
                    // class list is trimmed by count.
                    NotAvaiableClassesArrayList.RemoveRange(0, InsertedUserCount);

                    // Replacing the group field with an empty list means groups that ended in
                    // ERROR, FATAL or RESUME are not sent again.
                    NotAvaiableGroupsArrayList = new ArrayList();
                    // The next level sends only the remaining classes.
                    InsertNewGroupsAndClasses();
                }

                // if resolve is successfull all is inserted
                if (InsertedGroupCount > 0 && InsertedUserCount > 0)
                {
                    // Both were partly created, so each list is trimmed by its own count. For
                    // example, 4 classes with 1 created and 3 groups with 2 created leave 3
                    // classes and 1 group for the next level.
                    NotAvaiableClassesArrayList.RemoveRange(0, InsertedUserCount);
                    NotAvaiableGroupsArrayList.RemoveRange(0, InsertedGroupCount);
                    // Both remainders are sent again in a new pass. Neither field is replaced, so
                    // the next level sends a class batch and a group batch.
                    InsertNewGroupsAndClasses();
                }
        }
    }

}
