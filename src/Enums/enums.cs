namespace SelreRen
{
    /// <summary>The Touch API's result states, moods and the customer side menu's application roles.</summary>
    public static class enums
    {
        public enum enuActionResultState { Failed = 0, Succeed = 1 }

        public enum enuMood { Sad = 0, Happy = 1 }

        /// <summary>IDs of the ApplicationRole rows behind the customer side menu.</summary>
        public enum enuCustomerApplicationRole { AboutContent = 1, payment = 2, Catalog = 3, messages = 4, Filter = 5 }
    }
}
