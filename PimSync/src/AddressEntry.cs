/*
 * Holds one contact record and builds it from either of two sources: a Hashtable of named values
 * (the Webweaver side) or an Outlook ContactItem. Both factory methods start from the
 * constructor's defaults, so any string field they do not fill stays empty. They then copy fields
 * across and set the PimEntry members: type, creation and modification data, and, on the Outlook
 * side, PIMId. The two sources code gender differently, and each factory applies its own mapping.
 * Multi-line Outlook fields are split so that both sides use the same pair of fields.
 */
using System;
using System.Collections;
namespace PimSync
{
    /// <summary>
    /// Contact entry shared by both sync sources; EntryID holds the source's own key, whether
    /// numeric or not, so it is kept as a string.
    /// </summary>
    public class AddressEntry : PimEntry
    {
        /// <summary>
        /// Geslecht der persoon 
        /// </summary>
        public Int32 Gender { get; set; }
        /// <summary>
        /// ID for this entry in Webweaver or Outlook 
        /// Webweaver uses numeric Ids but this property is a string because Outlook uses something else
        /// 
        /// </summary>
        public String EntryID { get; set; }
        /// <summary>
        /// De titel, bij voorkeur een akademische titel ALS DOCTOR, DIR, etc
        /// </summary>
        public String Title { get; set; }
        /// <summary>
        /// Voornaam(men)
        /// </summary>
        public String FirstName { get; set; }
        /// <summary>
        /// Achternaam (inclusief eventuele partnernaam)
        /// </summary>
        public String LastName { get; set; }
        /// <summary>
        /// Straatnaam woonadres [+ huisnummer]
        /// </summary>
        public String HomeStreet { get; set; }
        /// <summary>
        /// Straatnaam woonadres, postbus, anders
        /// </summary>
        public String HomeStreet2 { get; set; }
        /// <summary>
        /// Postcode
        /// </summary>
        public String HomePostalCode { get; set; }
        /// <summary>
        /// Stad
        /// </summary>
        public String HomeCity { get; set; }
        /// <summary>
        /// Staat in land
        /// </summary>
        public String HomeState { get; set; }
        /// <summary>
        /// Staat / Land
        /// </summary>
        public String HomeCountry { get; set; }
        /// <summary>
        /// Coordinaten op de wereldbol, lat, long
        /// </summary>
        public String HomeCoords { get; set; }
        /// <summary>
        /// Vast telefoonnummer
        /// </summary>
        public String HomePhone { get; set; }
        /// <summary>
        /// Vast faxnummer
        /// </summary>
        public String HomeFax { get; set; }
        /// <summary>
        /// Mobiel nummer
        /// </summary>
        public String MobilePhone { get; set; }
        /// <summary>
        /// Mail adres
        /// </summary>
        public String EmailAddress { get; set; }
        /// <summary>
        /// Hobby
        /// </summary>
        public String Hobby { get; set; }
        /// <summary>
        /// Notites 
        /// </summary>
        public String Notes { get; set; }
        /// <summary>
        /// Adres van de website
        /// </summary>
        public String WebPage { get; set; }
        /// <summary>
        /// Bedrijfsnaam, Organsiaite naam
        /// </summary>
        public String Company { get; set; }
        /// <summary>
        /// Bedrijfstype, Afdeling naam
        /// </summary>
        public String CompanyType { get; set; }
        /// <summary>
        /// Onderwerp
        /// </summary>
        public String Subjects { get; set; }
        /// <summary>
        /// Functie
        /// </summary>
        public String JobTitle { get; set; }
        /// <summary>
        /// Functie 2
        /// </summary>
        public String JobTitle2 { get; set; }
        /// <summary>
        /// Geboortedatum
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// Initialiseert een nieuwe instantie van AddressEntry
        /// </summary>
        public AddressEntry()
        {
            // Every string field except EntryID starts as String.Empty, so a missing Hashtable key
            // leaves an empty string rather than null; Gender stays 0 and Birthday stays
            // DateTime.MinValue.
            this.Title = String.Empty;
            this.FirstName = String.Empty;
            this.LastName = String.Empty;
            this.HomeStreet = String.Empty;
            this.HomeStreet2 = String.Empty;
            this.HomePostalCode = String.Empty;
            this.HomeCity = String.Empty;
            this.HomeState = String.Empty;
            this.HomeCountry = String.Empty;
            this.HomeCoords = String.Empty;
            this.HomePhone = String.Empty;
            this.HomeFax = String.Empty;
            this.MobilePhone = String.Empty;
            this.EmailAddress = String.Empty;
            this.Hobby = String.Empty;
            this.Notes = String.Empty;
            this.WebPage = String.Empty;
            this.Company = String.Empty;
            this.CompanyType = String.Empty;
            this.Subjects = String.Empty;
            this.JobTitle = String.Empty;
            this.JobTitle2 = String.Empty;
        }

        /// <summary>
        /// Hulpmethode om een AddressEntry te maken op basis van een Hashtable (afkomstig van Webweaver)
        /// </summary>
        /// <param name="singleAddress">Hashtable met Adres gegevens</param>
        /// <returns></returns>
        public static AddressEntry CreateAddressEntry(Hashtable singleAddress)
        {
            // Each key is read only when present and non-null; missing keys keep the empty
            // defaults from the constructor.
            AddressEntry ab = new AddressEntry();

            if (singleAddress["title"] != null)
            {
                ab.Title = singleAddress["title"].ToString();
            }

            if (singleAddress["firstname"] != null)
            {
                ab.FirstName = singleAddress["firstname"].ToString();
            }

            if (singleAddress["lastname"] != null)
            {
                ab.LastName = singleAddress["lastname"].ToString();
            }

            if (singleAddress["homestreet"] != null)
            {
                ab.HomeStreet = singleAddress["homestreet"].ToString();
            }

            if (singleAddress["homestreet2"] != null)
            {
                ab.HomeStreet2 = singleAddress["homestreet2"].ToString();
            }

            if (singleAddress["homepostalcode"] != null)
            {
                ab.HomePostalCode = singleAddress["homepostalcode"].ToString();
            }

            if (singleAddress["homecity"] != null)
            {
                ab.HomeCity = singleAddress["homecity"].ToString();
            }

            if (singleAddress["homestate"] != null)
            {
                ab.HomeState = singleAddress["homestate"].ToString();
            }

            if (singleAddress["homecountry"] != null)
            {
                ab.HomeCountry = singleAddress["homecountry"].ToString();
            }

            if (singleAddress["homecoords"] != null)
            {
                ab.HomeCoords = singleAddress["homecoords"].ToString();
            }

            if (singleAddress["homephone"] != null)
            {
                ab.HomePhone = singleAddress["homephone"].ToString();
            }

            if (singleAddress["homefax"] != null)
            {
                ab.HomeFax = singleAddress["homefax"].ToString();
            }

            if (singleAddress["mobilephone"] != null)
            {
                ab.MobilePhone = singleAddress["mobilephone"].ToString();
            }

            if (singleAddress["birthday"] != null)
            {
                // DateTime.Parse reads the text in the current culture, and a value it cannot read
                // throws a FormatException out of this method, since this step is outside the try
                // block below.
                ab.Birthday = DateTime.Parse(singleAddress["birthday"].ToString());
            }

            if (singleAddress["emailaddress"] != null)
            {
                ab.EmailAddress = singleAddress["emailaddress"].ToString();
            }

            if (singleAddress["gender"] != null)
            {
                // The Hashtable value is read as text and then as a number; text that is not an
                // integer throws here.
                ab.Gender = Convert.ToInt32(singleAddress["gender"].ToString());
                // Remaps the incoming code: 1 becomes 2 and every other value becomes 1, so "1"
                // gives 2 while "0" or "2" give 1.
                ab.Gender = (ab.Gender == 1) ? 2 : 1;
            }

            if (singleAddress["hobby"] != null)
            {
                ab.Hobby = singleAddress["hobby"].ToString();
            }

            if (singleAddress["notes"] != null)
            {
                ab.Notes = singleAddress["notes"].ToString();
            }

            if (singleAddress["webpage"] != null)
            {
                ab.WebPage = singleAddress["webpage"].ToString();
            }

            if (singleAddress["company"] != null)
            {
                ab.Company = singleAddress["company"].ToString();
            }

            if (singleAddress["companytype"] != null)
            {
                ab.CompanyType = singleAddress["companytype"].ToString();
            }

            if (singleAddress["subjects"] != null)
            {
                ab.Subjects = singleAddress["subjects"].ToString();
            }

            if (singleAddress["jobtitle"] != null)
            {
                ab.JobTitle = singleAddress["jobtitle"].ToString();
            }

            if (singleAddress["jobtitle2"] != null)
            {
                ab.JobTitle2 = singleAddress["jobtitle2"].ToString();
            }

            //eigenschappen uit PimEntry

            ab.PIMType = 0;
            // The "id" key is required: unlike the optional fields it is not checked for null, so
            // a missing id throws a NullReferenceException to the caller.
            ab.EntryID = singleAddress["id"].ToString();


            //Date tussentijds converteren naar een Hashtable omdat het anders een object blijft en dan casten niet mogelijk is

            try
            {
                // PMS-345 If a person is deleted from the database his Webweaver informaton is corrupted, causing an exception here
                Hashtable created = (Hashtable)singleAddress["created"];
                // A missing "created" or "user" entry makes the cast give null and the next index
                // throw; a value of another type throws InvalidCastException. Either way the catch
                // below swallows it.
                Hashtable createdUser = (Hashtable)created["user"];

                // The created block is filled before the modified one is read, so a failure in the
                // modified part still leaves CreatedData set while ModifiedData is never assigned
                // here.
                ab.CreatedData = new PimSyncData();
                // The "date" value is handed over as a string and turned into a local DateTime by
                // the helper.
                ab.CreatedData.Date = MideTec.DateTimeHandler.GetLocalDateTimeFromUnix(created["date"].ToString());
                ab.CreatedData.Login = createdUser["login"].ToString();
                ab.CreatedData.Name = createdUser["name_hr"].ToString();
                // The user's "type" value becomes the numeric Role and must parse as an integer,
                // or the rest of the block is skipped.
                ab.CreatedData.Role = Convert.ToInt32(createdUser["type"].ToString());

                Hashtable modified = (Hashtable)singleAddress["modified"];
                Hashtable modifiedUser = (Hashtable)modified["user"];

                ab.ModifiedData = new PimSyncData();
                ab.ModifiedData.Date = MideTec.DateTimeHandler.GetLocalDateTimeFromUnix(modified["date"].ToString());
                ab.ModifiedData.Login = modifiedUser["login"].ToString();
                ab.ModifiedData.Name = modifiedUser["name_hr"].ToString();
                ab.ModifiedData.Role = Convert.ToInt32(modifiedUser["type"].ToString());
            }
            catch (Exception)
            {
            }

            // The entry is returned even when the created/modified metadata could not be read.
            return ab;
        }

        /// <summary>
        /// Hulpmethode om een AddressEntry te maken op basis van een Outlook.ContactItem (afkomstig van Outlook)
        /// </summary>
        /// <param name="singleOutlookEntry">Outlook.ContactItem</param>
        /// <returns></returns>
        public static AddressEntry CreateAddressEntry(Microsoft.Office.Interop.Outlook.ContactItem singleOutlookEntry)
        {
            // Outlook properties are copied directly, so text fields Outlook leaves unset replace
            // the empty-string defaults with whatever Outlook returns.
            AddressEntry ab = new AddressEntry();


            ab.FirstName = singleOutlookEntry.FirstName;
            ab.LastName = singleOutlookEntry.LastName;

            int outlookGender = (int)singleOutlookEntry.Gender;

            // This direction uses a different mapping: Outlook code 2 becomes 1 and any other code
            // becomes 0.
            ab.Gender = (outlookGender == 2) ? 1 : 0;
            // A Birthday of MinValue, year 1 or year 4501 counts as no birthday and is stored as
            // DateTime.MinValue. For example, 01-01-4501 gives MinValue, while 12-03-1980 is kept.
            DateTime date = singleOutlookEntry.Birthday;
            //na inlezen is birthday soms vreemdelijk ingevuld (bv 01-01-4501)
            //daarom omzetten naar minvalue
            if (date != DateTime.MinValue && date.Year != 4501 && date.Year != 1)
            {
                ab.Birthday = date;
            }
            else
            {
                ab.Birthday = DateTime.MinValue;
            }

            ab.EmailAddress = singleOutlookEntry.Email1Address;

            try
            {
                // CustomerID is a string. Convert.ToInt32 turns a null into 0 and a number like
                // "42" into 42, while empty or non-numeric text throws.
                ab.PIMId = Convert.ToInt32(singleOutlookEntry.CustomerID);
            }
            catch (Exception)
            {
                // -1 marks a CustomerID that could not be read as a number.
                ab.PIMId = -1;
            }

            
            // Phone and fax numbers are copied as is, with no formatting.
            ab.HomePhone = singleOutlookEntry.HomeTelephoneNumber;
            ab.MobilePhone = singleOutlookEntry.MobileTelephoneNumber;
            ab.HomeFax = singleOutlookEntry.HomeFaxNumber;
            
            //Eerste twee regels van het thuisadres
            if (singleOutlookEntry.HomeAddressStreet != null)
            {
                // The street text is split at the first Environment.NewLine only; if there is no
                // line break, the whole value goes to HomeStreet and HomeStreet2 stays empty.
                if (singleOutlookEntry.HomeAddressStreet.Contains(Environment.NewLine))
                {
                    // For "Main 1\r\nPO Box 5" (with \r\n as the newline), HomeStreet becomes
                    // "Main 1".
                    ab.HomeStreet = singleOutlookEntry.HomeAddressStreet.Substring(0, singleOutlookEntry.HomeAddressStreet.IndexOf(Environment.NewLine));
                    // The start index skips the whole newline sequence, so HomeStreet2 becomes "PO
                    // Box 5"; any further lines also stay in HomeStreet2.
                    ab.HomeStreet2 = singleOutlookEntry.HomeAddressStreet.Substring(singleOutlookEntry.HomeAddressStreet.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                }
                else
                {
                    ab.HomeStreet = singleOutlookEntry.HomeAddressStreet;
                }

            }


            // City, postal code, state and country map one to one; the department field fills
            // CompanyType.
            ab.HomeCity = singleOutlookEntry.HomeAddressCity;
            ab.HomePostalCode = singleOutlookEntry.HomeAddressPostalCode;
            ab.HomeState = singleOutlookEntry.HomeAddressState;
            ab.HomeCountry = singleOutlookEntry.HomeAddressCountry;
            ab.Hobby = singleOutlookEntry.Hobby;
            ab.Company = singleOutlookEntry.CompanyName;
            ab.CompanyType = singleOutlookEntry.Department;
            //Eerste regel van functie
            if (singleOutlookEntry.JobTitle != null)
            {
                // The job title is split at the first newline in the same way as the street: the
                // first line goes to JobTitle and the rest to JobTitle2.
                if (singleOutlookEntry.JobTitle.Contains(Environment.NewLine))
                {
                    ab.JobTitle = singleOutlookEntry.JobTitle.Substring(0, singleOutlookEntry.JobTitle.IndexOf(Environment.NewLine));
                    ab.JobTitle2 = singleOutlookEntry.JobTitle.Substring(singleOutlookEntry.JobTitle.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                }
                else
                {
                    ab.JobTitle = singleOutlookEntry.JobTitle;
                }
            }
            
            // Outlook's Subject field fills Subjects.
            ab.Subjects = singleOutlookEntry.Subject;
            ab.WebPage = singleOutlookEntry.WebPage;
            ab.Title = singleOutlookEntry.Title;


            //eigenschappen uit PimEntry
            ab.PIMType = 0;
            // Only the Date is set on both metadata objects; Login, Name and Role stay as the
            // PimSyncData constructor leaves them, unlike in the Hashtable path.
            ab.ModifiedData = new PimSyncData();
            ab.ModifiedData.Date = singleOutlookEntry.LastModificationTime;
            ab.CreatedData = new PimSyncData();
            ab.CreatedData.Date = singleOutlookEntry.CreationTime;
            // EntryID here holds Outlook's own entry ID string, which is why the property is not
            // numeric.
            ab.EntryID = singleOutlookEntry.EntryID;

            // No field is checked for null apart from the two multi-line splits, so callers may
            // get null strings on this path.
            return ab;
        }




    }
}
