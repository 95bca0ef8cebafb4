/*
 * Implements the browser's plugin interface for Twitter: it holds a table of Twitter REST, search
 * and trends endpoint URLs and takes part in a two-step key handshake with the host. The
 * constructor keeps the host object only when given the first stored key and marks the plugin as
 * initializing. GuidAuth then checks the second key, clearing that flag on a match or dropping the
 * stored host object on a mismatch. The settings and metadata members do nothing or return null.
 */
using System;
using System.Windows.Forms;

using System.Drawing.Design;

namespace RenviRia.SharpWebBrowser
{
    public class SWB_TwitterAPI: ISWBPlugin
    {
        #region API URLs
        /// <summary>
        /// Entries containing {0} are format templates that take an id or user name before use; the
        /// others are complete URLs.
        /// </summary>
        internal const string ACCOUNT_VERIFY_CREDENTIALS = "http://api.twitter.com/1/account/verify_credentials.xml";
        internal const string BLOCKS_BLOCKING = "http://api.twitter.com/1/blocks/blocking.xml";
        internal const string BLOCKS_BLOCKING_IDS = "http://api.twitter.com/1/blocks/blocking/ids.xml";
        internal const string BLOCKS_CREATE = "http://api.twitter.com/1/blocks/create/{0}.xml";
        internal const string BLOCKS_DESTROY = "http://api.twitter.com/1/blocks/destroy/{0}.xml";
        internal const string DIRECT_MESSAGES = "http://api.twitter.com/1/direct_messages.xml";
        internal const string DIRECT_MESSAGES_DESTROY = "http://api.twitter.com/1/direct_messages/destroy/{0}.xml";
        /// <summary>
        /// Takes two placeholders, the recipient as {0} and the message text as {1}, both placed
        /// directly into the query string.
        /// </summary>
        internal const string DIRECT_MESSAGES_NEW = "http://api.twitter.com/1/direct_messages/new.xml?user={0}&text={1}";
        internal const string DIRECT_MESSAGES_SENT = "http://api.twitter.com/1/direct_messages/sent.xml";
        internal const string FAVORITES_CREATE = "http://api.twitter.com/1/favorites/create/{0}.xml";
        internal const string FAVORITES_DESTROY = "http://api.twitter.com/1/favorites/destroy/{0}.xml";
        internal const string FAVORITES_LIST = "http://api.twitter.com/1/favorites.xml";
        internal const string FOLLOWERS_URL = "http://api.twitter.com/1/followers/ids.xml";
        internal const string FRIENDS_URL = "http://api.twitter.com/1/friends/ids.xml";
        internal const string FRIENDSHIP_CREATE = "http://api.twitter.com/1/friendships/create/{0}.xml";
        internal const string FRIENDSHIP_DESTROY = "http://api.twitter.com/1/friendships/destroy/{0}.xml";
        internal const string REPORT_SPAM = "http://api.twitter.com/1/report_spam.xml";
        /// <summary>
        /// The search and trends endpoints use a separate host and return Atom or JSON rather than
        /// the XML of the api host.
        /// </summary>
        internal const string SEARCH_URL = "http://search.twitter.com/search.atom";
        internal const string STATUSES_DESTROY = "http://api.twitter.com/1/statuses/destroy/{0}.xml";
        internal const string STATUSES_FRIENDS = "http://api.twitter.com/1/statuses/friends.xml";
        internal const string STATUSES_FOLLOWERS = "http://api.twitter.com/1/statuses/followers.xml";
        internal const string STATUSES_FRIENDS_TIMELINE = "http://api.twitter.com/1/statuses/friends_timeline.xml";
        internal const string STATUSES_HOME_TIMELINE = "http://api.twitter.com/1/statuses/home_timeline.xml";
        internal const string STATUSES_MENTIONS = "http://api.twitter.com/1/statuses/mentions.xml";
        internal const string STATUSES_PUBLIC_TIMELINE = "http://api.twitter.com/1/statuses/public_timeline.xml";
        internal const string STATUSES_REPLIES = "http://api.twitter.com/1/statuses/replies.xml";
        internal const string STATUSES_RETWEET = "http://twitter.com/statuses/retweet/id.xml";
        internal const string STATUSES_RETWEETED_BY_ME = "http://api.twitter.com/1/statuses/retweeted_by_me.xml";
        internal const string STATUSES_RETWEETED_TO_ME = "http://twitter.com/statuses/retweeted_to_me.xml";
        internal const string STATUSES_RETWEETS = "http://api.twitter.com/1/statuses/retweets/id.xml";
        internal const string STATUSES_RETWEETS_OF_ME = "http://api.twitter.com/1/statuses/retweets_of_me.xml";
        internal const string STATUSES_SHOW = "http://api.twitter.com/1/statuses/show/{0}.xml";
        internal const string STATUSES_UPDATE = "http://api.twitter.com/1/statuses/update.xml";
        internal const string STATUSES_USER_TIMELINE = "http://api.twitter.com/1/statuses/user_timeline.xml";
        internal const string TRENDS_CURRENT = "http://search.twitter.com/trends/current.json";
        internal const string TRENDS_DAILY = "http://search.twitter.com/trends/daily.json";
        internal const string TRENDS_URL = "http://search.twitter.com/trends.json";
        internal const string TRENDS_WEEKLY = "http://search.twitter.com/trends/weekly.json";
        internal const string USERS_SHOW = "http://api.twitter.com/1/users/show.xml";
        #endregion


        /// <summary>
        /// Host object passed to the constructor; it is kept only when the first key matches and is
        /// set back to null by a failed GuidAuth.
        /// </summary>
        private Object authenticatedClass;
        /// <summary>
        /// Keys are checked in order: index 0 by the constructor, index 1 by GuidAuth.
        /// </summary>
        private readonly Guid[] SWB_Plugin_AuthenticationKey = { 
                new Guid("6b65804f-d245-4aa1-9ba5-76ea7373b579"),
                new Guid("4bf091aa-bb88-4ae2-90c6-7dacbcae4ca9")
       };
        /// <summary>
        /// True from a constructor call with the matching first key until a successful GuidAuth.
        /// </summary>
        private bool isInitializing = false;

        /// <summary>
        /// A non-matching authkey still yields an instance, but authenticatedClass stays null and
        /// isInitializing stays false.
        /// </summary>
        public SWB_TwitterAPI(Guid authkey, Object authclass)
        {
            if (authkey == SWB_Plugin_AuthenticationKey[0])
            {
                authenticatedClass = authclass;
                isInitializing = true;
            }
        }

        /// <summary>
        /// Second step of the handshake. It returns true for the second key without looking at
        /// whether the constructor step matched.
        /// </summary>
        public bool GuidAuth(Guid guid)
        {
            if (guid == SWB_Plugin_AuthenticationKey[1])
            {
                isInitializing = false;
                return true;
            }
            else
            {
                // After a wrong key the host object is gone, so a later call with the right key
                // returns true while authenticatedClass remains null.
                authenticatedClass = null;
                return false;
            }
        }

        public void ModifySetting()
        {
        }

        public RenviRia.SharpWebBrowser.ISWBPropertySheet GetPropertySheet()
        {
            // With null here the host receives no property sheet for this plugin.
            return null;
        }

        public string GetPropertyTitle()
        {
            return null;
        }

        public string[] GetPluginVersion()
        {
            return null;
        }
    }
}
