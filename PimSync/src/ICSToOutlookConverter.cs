namespace PimSync {
    using System;
    using System.Collections.Generic;

    #region using


    using DDay.iCal;
    using DDay.iCal.Serialization.iCalendar;
    using System.Reflection;

    #endregion

    #region public class ICSToOutlookConverter

    public class ICSToOutlookConverter
    {
        #region Varibales

        #region List<String> eventUids

        /// <summary>
        /// UIDs already turned into calendar entries during the current load; ReadAllCalendars
        /// checks it so a UID repeated across calendars in one file yields a single entry.
        /// </summary>
        public List<String> eventUids = new List<String>();

        #endregion

        #region List<String> notesUids

        /// <summary>
        /// Same role as eventUids, for journals read by ReadAllNotes.
        /// </summary>
        public List<String> notesUids = new List<String>();

        #endregion

        #region List<String> todoUids

        public List<String> todoUids = new List<String>();

        #endregion

        #region List<String> addressUids

        /// <summary>
        /// Same role as eventUids, for contacts read by ReadAllVCards.
        /// </summary>
        public List<String> addressUids = new List<String>();

        #endregion

        #region List<DataMaps.CalendarEntry> calEntrys

        /// <summary>
        /// Results of the last load; public, so callers can reach them directly as well as through
        /// the get methods.
        /// </summary>
        public List<DataMaps.CalendarEntry> calEntrys = new List<DataMaps.CalendarEntry>();

        #endregion

        #region List<DataMaps.NotesEntry> notesEntrys

        public List<DataMaps.NotesEntry> notesEntrys = new List<DataMaps.NotesEntry>();

        #endregion

        #region List<DataMaps.AdressEntry> adressEntrys

        public List<DataMaps.AdressEntry> adressEntrys = new List<DataMaps.AdressEntry>();

        #endregion

        #region List<DataMaps.TaskEntry> tasksEntrys

        public List<DataMaps.TaskEntry> tasksEntrys = new List<DataMaps.TaskEntry>();

        #endregion

        #region SyncObjectType chosenFilter

        /// <summary>
        /// Which reader LoadICSFile runs; it starts as CalendarEntry, so a load without
        /// SetReadFilter reads events only.
        /// </summary>
        SyncObjectType chosenFilter = SyncObjectType.CalendarEntry;

        #endregion

        #endregion

        #region Methods

        #region public void SetReadFilter(SyncObjectType filter)

        /// <summary>
        /// Only stores the choice; nothing is read until LoadICSFile runs.
        /// </summary>
        public void SetReadFilter(SyncObjectType filter)
        {
            chosenFilter = filter;
        }

        #endregion

        #region public void LoadICSFile(String filePathAndName)

        public void LoadICSFile(String filePathAndName)
        {
            // New lists rather than Clear: a list handed out by a get method before this call
            // keeps its old contents, and the lists of the three kinds not chosen end up empty.
            addressUids = new List<String>();
            eventUids = new List<String>();
            notesUids = new List<String>();
            todoUids = new List<String>();
            adressEntrys = new List<DataMaps.AdressEntry>();
            calEntrys = new List<DataMaps.CalendarEntry>();
            tasksEntrys = new List<DataMaps.TaskEntry>();
            notesEntrys = new List<DataMaps.NotesEntry>();

            // The whole file is parsed even though only one component kind is used; an exception
            // from loading or parsing reaches the caller after the lists have already been reset.
            IICalendarCollection iCalCollection = iCalendar.LoadFromFile(filePathAndName);

            // A filter value outside the four kinds runs no reader and leaves every list empty.
            if (chosenFilter == SyncObjectType.CalendarEntry) {
                ReadAllCalendars(iCalCollection);
            }
            else if (chosenFilter == SyncObjectType.AddressEntry) {
                ReadAllVCards(iCalCollection);
            }
            else if (chosenFilter == SyncObjectType.NotesEntry) {
                ReadAllNotes(iCalCollection);
            }
            else if (chosenFilter == SyncObjectType.TaskEntry) {
                ReadAllTasks(iCalCollection);
            }
        }

        #endregion

        #region protected void ReadAllCalendars(IICalendarCollection iCalCollection)

        /// <summary>
        /// Converting each event is left to the CalendarEntry constructor; this method only handles
        /// missing UIDs and duplicates.
        /// </summary>
        protected void ReadAllCalendars(IICalendarCollection iCalCollection)
        {
            // IICalendarCollection is a collection of iCalendar objects.
            foreach (iCalendar iCal in iCalCollection) {

                foreach (Event evt in iCal.Events) {

                    // If we have no UID then generate one
                    //
                    if (evt.UID == null) {
                        // The generated UID is written onto the parsed event itself before the
                        // event is passed to the CalendarEntry constructor.
                        evt.UID = Utils.GetOutLookEntryId();
                    }
                    // If we have not parsed this Event / UID, add it to the list
                    if (!eventUids.Contains(evt.UID)) {
                        eventUids.Add(evt.UID);

                        // Creat a Calendar entry
                        calEntrys.Add(new DataMaps.CalendarEntry(evt));
                    }
                }
            }
        }

        #endregion  // ReadAllCalendars

        #region protected void ReadAllVCards(IICalendarCollection iCalCollection)

        /// <summary>
        /// Maps each contact to an AdressEntry by position: the nth email, phone or address goes to
        /// a fixed field, whatever type it carries.
        /// </summary>
        protected void ReadAllVCards(IICalendarCollection iCalCollection)
        {
            // IICalendarCollection is a collection of iCalendar objects.
            foreach (iCalendar iCal in iCalCollection) {

                foreach (Contact con in iCal.Contacts) {

                    // If we have no UID then generate one
                    //
                    if (con.UID == null) {
                        con.UID = Utils.GetOutLookEntryId();
                    }
                    // If we have not parsed this contact / UID, add it to the list
                    if (!addressUids.Contains(con.UID)) {
                        addressUids.Add(con.UID);

                        DataMaps.AdressEntry tmpAdress = new DataMaps.AdressEntry();

                        // Categories is looked up by name at run time; when the contact type has
                        // no such property Tags is left unset, and when the property exists but
                        // holds nothing Tags becomes an empty list.
                        PropertyInfo tmp1 = con.GetType().GetProperty("Categories");
                        if (tmp1 != null) {
                            object[] tmp2 = (object[])tmp1.GetValue(con, null);
                            tmpAdress.Tags = new List<string>();
                            if (tmp2 != null) {

                                foreach (string t in tmp2) {
                                    tmpAdress.Tags.Add(t);
                                }
                            }
                        }
                        tmpAdress.FirstName = con.GivenName;

                        // Last name is what remains of the formatted name once the given name is
                        // removed. Example: formatted "Doe, Jane", given "Jane": Replace gives
                        // "Doe, ", Trim gives "Doe,", the trailing comma is removed, leaving
                        // "Doe". Without a formatted name, or when it does not contain the given
                        // name, LastName stays unset.
                        if (con.FormattedName != null) {
                            if (con.GivenName != null && con.FormattedName.Contains(con.GivenName)) {
                                tmpAdress.LastName = con.FormattedName.Replace(con.GivenName, "");
                                tmpAdress.LastName = tmpAdress.LastName.Trim();
                                // A leading comma comes from the given-name-first form: "Jane,
                                // Doe" becomes ", Doe", then "Doe" after removing the comma and
                                // trimming.
                                if (tmpAdress.LastName.StartsWith(",")) {
                                    tmpAdress.LastName = tmpAdress.LastName.Remove(0, 1);
                                    tmpAdress.LastName = tmpAdress.LastName.Trim();
                                }
                                // Unlike the leading case no Trim follows, so a space before the
                                // trailing comma stays.
                                if (tmpAdress.LastName.EndsWith(",")) {
                                    tmpAdress.LastName = tmpAdress.LastName.Remove(tmpAdress.LastName.Length - 1, 1);
                                }
                            }
                        }
                        // Each slot has its own try, so a failing value leaves only that field
                        // unset; "mailto:" is removed wherever it occurs in the text, not only at
                        // the start.
                        if (con.EmailAddresses.Count > 0) {
                            try {
                                tmpAdress.EmailAddress1 = con.EmailAddresses[0].ToString();
                                tmpAdress.EmailAddress1 = tmpAdress.EmailAddress1.Replace("mailto:", "");
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.EmailAddresses.Count > 1) {
                            try {
                                tmpAdress.EmailAddress2 = con.EmailAddresses[1].ToString();
                                tmpAdress.EmailAddress2 = tmpAdress.EmailAddress2.Replace("mailto:", "");
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.EmailAddresses.Count > 2) {
                            try {
                                tmpAdress.EmailAddress3 = con.EmailAddresses[2].ToString();
                                tmpAdress.EmailAddress3 = tmpAdress.EmailAddress3.Replace("mailto:", "");
                            }
                            catch (Exception) {
                            }
                        }
                        // Phones map by position only: first to business, second to home, third to
                        // mobile, fourth to pager; a fifth and later are ignored.
                        if (con.Phones.Count > 0) {
                            try {
                                string phoneTmp = con.Phones[0].ToString();
                                phoneTmp = phoneTmp.Replace("tel:", "");
                                tmpAdress.BusinessTelephoneNumber = phoneTmp;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Phones.Count > 1) {
                            try {
                                string phoneTmp = con.Phones[1].ToString();
                                phoneTmp = phoneTmp.Replace("tel:", "");
                                tmpAdress.HomeTelephoneNumber = phoneTmp;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Phones.Count > 2) {
                            try {
                                string phoneTmp = con.Phones[2].ToString();
                                phoneTmp = phoneTmp.Replace("tel:", "");
                                tmpAdress.MobileTelephoneNumber = phoneTmp;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Phones.Count > 3) {
                            try {
                                string phoneTmp = con.Phones[3].ToString();
                                phoneTmp = phoneTmp.Replace("tel:", "");
                                tmpAdress.PagerNumber = phoneTmp;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Addresses.Count > 0) {
                            try {
                                IAddress testAd = con.Addresses[0];
                                tmpAdress.HomeAddressLine1 = testAd.ExtendedAddress + ", " + testAd.StreetAddress;
                                tmpAdress.HomeAddressLine2 = testAd.Label + ", " + testAd.ExtendedAddress;
                                tmpAdress.HomeAddressLine3 = testAd.Locality + testAd.PostalCode + testAd.Region;
                                tmpAdress.HomeAddressLine4 = testAd.Country;
                                tmpAdress.HomeAddressLine5 = testAd.ExtendedAddress;
                                tmpAdress.HomeAddressLine6 = testAd.StreetAddress;
                                tmpAdress.HomeCountry = testAd.Country;
                                tmpAdress.HomeCounty = testAd.Region;
                                tmpAdress.HomePostalCode = testAd.PostalCode;
                                tmpAdress.HomeState = testAd.Locality;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Addresses.Count > 1) {
                            try {
                                IAddress testAd = con.Addresses[1];
                                tmpAdress.BusinessAddressLine1 = testAd.ExtendedAddress + ", " + testAd.StreetAddress;
                                tmpAdress.BusinessAddressLine2 = testAd.Label + ", " + testAd.ExtendedAddress;
                                tmpAdress.BusinessAddressLine3 = testAd.Locality + testAd.PostalCode + testAd.Region;
                                tmpAdress.BusinessAddressLine4 = testAd.Country;
                                tmpAdress.BusinessAddressLine5 = testAd.ExtendedAddress;
                                tmpAdress.BusinessAddressLine6 = testAd.StreetAddress;
                                tmpAdress.BusinessCountry = testAd.Country;
                                tmpAdress.BusinessCounty = testAd.Region;
                                tmpAdress.BusinessPostalCode = testAd.PostalCode;
                                tmpAdress.BusinessState = testAd.Locality;
                            }
                            catch (Exception) {
                            }
                        }
                        if (con.Addresses.Count > 2) {
                            try {
                                IAddress testAd = con.Addresses[2];
                                tmpAdress.OtherAddressLine1 = testAd.ExtendedAddress + ", " + testAd.StreetAddress;
                                tmpAdress.OtherAddressLine2 = testAd.Label + ", " + testAd.ExtendedAddress;
                                tmpAdress.OtherAddressLine3 = testAd.Locality + testAd.PostalCode + testAd.Region;
                                tmpAdress.OtherAddressLine4 = testAd.Country;
                                tmpAdress.OtherAddressLine5 = testAd.ExtendedAddress;
                                tmpAdress.OtherAddressLine6 = testAd.StreetAddress;
                                tmpAdress.OtherCountry = testAd.Country;
                                tmpAdress.OtherCounty = testAd.Region;
                                tmpAdress.OtherPostalCode = testAd.PostalCode;
                                tmpAdress.OtherState = testAd.Locality;
                            }
                            catch (Exception) {
                            }
                        }

                        tmpAdress.Notes = con.Note;

                        tmpAdress.Organisation = con.Organization;

                        tmpAdress.Suffix = con.NamePrefix;

                        // Only contacts with a UID not seen before reach this point, so each UID
                        // yields one entry.
                        adressEntrys.Add(tmpAdress);
                    }
                }
            }
        }

        #endregion

        #region protected void ReadAllNotes(IICalendarCollection iCalCollection)

        /// <summary>
        /// Journals become notes with subject, body and the DTStamp as start date; only the first
        /// journal per UID is kept.
        /// </summary>
        protected void ReadAllNotes(IICalendarCollection iCalCollection)
        {
            // IICalendarCollection is a collection of iCalendar objects.
            foreach (iCalendar iCal in iCalCollection) {

                foreach (Journal note in iCal.Journals) {

                    if (note.UID == null) {
                        note.UID = Utils.GetOutLookEntryId();
                    }
                    // If the uid is not in the list, add it and create an note entry
                    //
                    if (!notesUids.Contains(note.UID)) {
                        notesUids.Add(note.UID);

                        DataMaps.NotesEntry tmp = new DataMaps.NotesEntry();
                        tmp.Subject = note.Summary;
                        tmp.Body = note.Description;
                        tmp.StartDate = note.DTStamp.Value;
                        notesEntrys.Add(tmp);
                    }
                }
            }
        }

        #endregion

        #region protected void ReadAllTasks(IICalendarCollection iCalCollection)

        protected void ReadAllTasks(IICalendarCollection iCalCollection)
        {
            // IICalendarCollection is a collection of iCalendar objects.
            foreach (iCalendar iCal in iCalCollection) {

                foreach (Todo todo in iCal.Todos) {

                    if (todo.UID == null) {
                        todo.UID = Utils.GetOutLookEntryId();
                    }
                    // If the uid is not in the list, add it and create a task entry
                    //
                    if (!todoUids.Contains(todo.UID)){
                        todoUids.Add(todo.UID);

                        DataMaps.TaskEntry tmp = new DataMaps.TaskEntry();
                        tmp.Subject = todo.Summary;
                        tmp.Body = todo.Description;
                        // Start and due date are copied only when present; otherwise those fields
                        // keep whatever a new TaskEntry holds.
                        if (todo.Start != null) {
                            tmp.StartDate = todo.Start.Value;
                        }
                        if (todo.DTDue != null) {
                            tmp.DueDate = todo.DTDue.Value;
                        }
                        tasksEntrys.Add(tmp);
                    }
                }
            }
        }

        #endregion

        #region public List<DataMaps.CalendarEntry> getCalendardataMaps()

        /// <summary>
        /// Returns the live list, not a copy; the next LoadICSFile swaps in a new list, so a
        /// reference held from here keeps the earlier results.
        /// </summary>
        public List<DataMaps.CalendarEntry> getCalendardataMaps()
        {
            return calEntrys;
        }

        #endregion

        #region public List<DataMaps.AdressEntry> getAddressdataMaps()

        /// <summary>
        /// Filled only by a load with the AddressEntry filter; empty after a load of any other
        /// kind.
        /// </summary>
        public List<DataMaps.AdressEntry> getAddressdataMaps()
        {
            return adressEntrys;
        }

        #endregion

        #region public List<DataMaps.NotesEntry> getNotedataMaps()

        public List<DataMaps.NotesEntry> getNotedataMaps()
        {
            return notesEntrys;
        }

        #endregion

        #region public List<DataMaps.TaskEntry> getTaskdataMaps()

        public List<DataMaps.TaskEntry> getTaskdataMaps()
        {
            return tasksEntrys;
        }

        #endregion

        #endregion

    }

    #endregion

}
