namespace JaldeTor.Controls
{
    public static class FontelloIcon
    {
        #region Icon strings
        /// <summary>
        /// Because these are static fields and not const, callers read the current field value at
        /// run time instead of a copy of the literal. Changing an escape here therefore changes
        /// every place that uses it.
        /// </summary>
        public static string NA = "\ue83d";
        public static string Phone = "\ue80f";   
        public static string Phone2 = "\ue810";
        public static string News = "\ue807";   
        public static string QuestionMark = "\ue808";   
        public static string Doctor = "\ue804";   
        public static string Folder = "\ue80c";   
        public static string Lock = "\ue80b";   
        public static string SignOut = "\ue822";   
        public static string ExternalLink = "\ue805";   
        public static string Clock = "\ue802";   
        public static string MapMarker = "\ue80d";   
        public static string Calendar = "\ue821";   
        public static string Calendar2 = "\ue81f";   
        public static string Calendar3 = "\ue825";   
        public static string CheckIn = "\ue81d";   
        public static string NoCheck = "\ue81e";   
        public static string Direction = "\ue87f";   
        public static string Gear = "\ue87d";   
        public static string MedicalRecords = "\ue817";   
        public static string Pharmacy = "\ue81a";   
        public static string Medication = "\ue81b";   
        public static string MedicalKit = "\ue835";   
        public static string Warning = "\ue836";   
        public static string Immunization = "\ue839";   
        public static string Stethoscope = "\ue82d";   
        public static string Bar = "\ue83e";   
        public static string Clipboard = "\ue872";   
        public static string Clipboard2 = "\ue871";   
        public static string HealthFolder = "\ue868";   
        public static string Cancel = "\ue870";   
        public static string Cancel2 = "\ue8a7";   
        public static string Cancel3 = "\ue8a0";   
        public static string Clock2 = "\ue86B";   
        public static string Plus = "\ue86A";   
        public static string Contact = "\ue84B";   
        public static string Contact2 = "\ue864";   
        public static string Contact3 = "\ue865";   
        public static string Contact4 = "\ue869";   
        public static string User = "\ue813";   
        /// <summary>
        /// User1 holds a different character from User, and the numeric suffix does not follow the
        /// order of the escape values.
        /// </summary>
        public static string User1 = "\ue811";   
        public static string Information = "\ue860";   
        public static string Cup = "\ue823";   
        public static string Flask = "\ue827";   
        public static string CircleEmpty = "\ue886";   
        public static string CircleWithDot = "\ue887";   
        public static string EVisit = "\ue862";   
        public static string EVisitQuestion = "\ue8a9";   
        public static string EVisitResponse = "\ue8ab";   
        public static string ChatUser = "\ue8ac";   
        /// <summary>
        /// EVisitQuestion2 and CheckIn2 hold exactly the same string as EVisitQuestion, so a string
        /// comparison cannot tell these three fields apart.
        /// </summary>
        public static string EVisitQuestion2 = "\ue8a9";   
        public static string CheckIn2 = "\ue8a9";   
        public static string RightArrow = "\ue8ad";
        public static string VisitSummary = "\ue8ae";
        public static string VisitNextSteps = "\uf0cb";
        public static string VisitList = "\uf0ca";
        public static string VisitHistory = "\uf1da";
        public static string CommentRight = "\ue8aa";
        public static string ProblemArea = "\ue8B3";
        public static string CommentEmpty = "\ue85e";
        public static string Stop1 = "\ue8b6";
        public static string ThumbUp = "\ue8b5";
        public static string Email = "\ue843";
        public static string Email2 = "\ue8B9";
        public static string Email3 = "\ue846";
        public static string Password = "\ue8B8";
        public static string Password2 = "\ue8B7";
        public static string FAQChat = "\ue85f";
        public static string Pencil = "\ue8bb";
        public static string Pencil2 = "\ue8bc";
        public static string Pencil3 = "\ue8bd";
        public static string Pencil4 = "\ue8be";
        public static string Pencil5 = "\ue8bf";
        public static string Pencil6 = "\ue8c0";
        public static string PaperPlane = "\uf01d";
        public static string PaperPlane2 = "\ue8c1";
        public static string PaperPlane3 = "\ue8c2";
        public static string Home = "\ue816";
        public static string ConvenientCare = "\ue8b2";
        public static string ConvenientCareTimes= "\ue8c4";
        public static string ConvenientCareWaitTimes = "\ue8c5";
        public static string HomeRoom = "\ue8B1";
        /// <summary>
        /// HomeIcon uses a different character from Home and HomeRoom, so the three home names are
        /// not interchangeable.
        /// </summary>
        public static string HomeIcon = "\ue84c";
        public static string Payments = "\ue8B0";
        public static string FilledCheckMark = "\ue8A2";
        public static string KeyEmpty = "\ue8B4";
        public static string WhiteDoc = "\ue854";
        #endregion
    }
}
