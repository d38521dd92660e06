using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{

    /// <summary>
    /// Extends Class of base ResultItem to manage text messages
    /// </summary>
    public class CheckClass : ResultItem
    {

        /// <summary>
        /// Optional text hooks applied when the check renders its own description; a null
        /// Description delegate falls back to BuiltInDescription.
        /// </summary>
        public class TextFormatters
        {
            public delegate string FormatterDelegate(string text);

            /// <summary>
            /// Wraps a description in square brackets, e.g. "Dates" becomes "[Dates]"; null or
            /// empty input gives null rather than "[]".
            /// </summary>
            public static string BuiltInDescription(string d)
            {
                return string.IsNullOrEmpty(d) ? null : "[" + d + "]";
            }

            public FormatterDelegate Description;
        }

        /// <summary>
        /// This item show if there is an error in validity date(start,end..) or
        /// identifier not exist or other not acceptable
        /// WARNING: cannot set from <c>setResult</c>
        /// </summary>
        public bool CancelAction;

        //use list message to show in grid
        private const string DATA_KEY_MESSAGE = "message";

        private TextFormatters _textFormatters;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CheckClass(string pName):this(pName,null,null)
        {
            
        }

        public CheckClass(string pName, string description, TextFormatters textFormatters)
            : base(pName)
        {

            // The message list is created up front so Messages can cast Data["message"] directly
            // without a null check.
            Data.Add(DATA_KEY_MESSAGE, new List<string>());

            _description = description;

            // A null formatter set is replaced with an empty one, so later code can read
            // _textFormatters.Description without checking the container.
            _textFormatters = textFormatters ?? new TextFormatters();
        }

        
        /// <summary>
        /// Add messages
        /// </summary>
        /// <param name="pMessages">messages to add</param>
        public void AddMessages(List<string> pMessages)
        {
            AddMessages(0, pMessages);
        }

        /// <summary>
        /// A positive ident prefixes each non-empty message with that many spaces; zero or a
        /// negative value adds the messages unchanged.
        /// </summary>
        public void AddMessages(int ident, List<string> pMessages)
        {
            // Recreates the message list if the key was removed from Data, so the cast below
            // always finds a list.
            if (!Data.ContainsKey(DATA_KEY_MESSAGE)) {
                Data.Add(DATA_KEY_MESSAGE, new List<string>());
            }
            List<string> m = (List<string>)Data[DATA_KEY_MESSAGE];

            if (ident <= 0) {
                m.AddRange(pMessages);
            } else {
                foreach (string s in pMessages) {
                    if (!string.IsNullOrEmpty(s)) {
                        m.Add(new string(' ', ident) + s);
                    } else {
                        // Null and empty entries are kept as they are instead of becoming strings
                        // of spaces only.
                        m.Add(s);
                    }
                }
            }
        }
        /// <summary>
        /// Add message and setting Error flag
        /// </summary>
        /// <param name="pMessage">message to add</param>
        public void AddError(string pMessage)
        {
            Add(pMessage);
            // The message is added before the result is set, so the error text is stored even when
            // SetResult keeps a worse existing result.
            SetResult(ResultCodeEnum.error);
        }

        /// <summary>
        /// Add a message
        /// </summary>
        /// <param name="pMessage">message to add</param>
        public void Add(string pMessage)
        {
            List<string> l = new List<string>();
            l.Add(pMessage);
            AddMessages(l);
        }

        public enum MergeCheckModeEnum
        {
            insertsection =0,
            addkey2message =1,
            none= 2
        }

        /// <summary>
        /// Include Check class and if resulted not success extract list of messages
        /// </summary>
        /// <param name="pCheckClass">CheckClass from include</param>
        /// <param name="pAddIfSuccess">If true include only if result is different from success</param>
        public void AddCheck(CheckClass pCheckClass,bool pAddIfSuccess)
        {
 
            // With pAddIfSuccess true, a successful child is dropped entirely: no result change
            // and no entry in List.
            if  (!pAddIfSuccess  || pCheckClass.Result != CheckClass.ResultCodeEnum.success)
            {
                SetResult(pCheckClass.Result);
                // The child is kept as a nested item, not flattened; its messages appear only
                // through GetMessagesAsList.
                List.Add(pCheckClass);
            }
        }

        /// <summary>
        /// Include Check class and if resulted not success extract list of messages
        /// </summary>
        /// <param name="pCheckClass">CheckClass from include</param>
        public void AddCheck(CheckClass pCheckClass)
        {
            AddCheck(pCheckClass, true);
        }

        /// <summary>
        /// Unlike AddCheck, this copies the child's messages into this check's own list and merges
        /// result and CancelAction; the child object itself is not kept.
        /// </summary>
        public void MergeCheck(CheckClass pCheckClass, MergeCheckModeEnum pMergeCheckMode)
        {

            // CancelAction only moves from false to true here; once set, a merged check cannot
            // clear it.
            if (!CancelAction)
                CancelAction = pCheckClass.CancelAction;

            SetResult(pCheckClass.Result);

            switch (pMergeCheckMode)
            {
                case MergeCheckModeEnum.none:
                    AddMessages(pCheckClass.Messages);
                    break;
                case MergeCheckModeEnum.addkey2message:
                    // In addkey2message mode a null or empty Key copies the messages without a
                    // prefix.
                    if (!String.IsNullOrEmpty(pCheckClass.Key))
                    {
                        List<string> l = new List<string>();
                        foreach (string s in pCheckClass.Messages) {
                            l.Add(pCheckClass.Key + ": " + s);
                        }
                        AddMessages(l);
                        
                    } else {
                        AddMessages(pCheckClass.Messages);
                    }
                    break;

                case MergeCheckModeEnum.insertsection:
                    List<string> l2 = new List<string>();
                    // In insertsection mode the section is framed by header and footer lines, e.g.
                    // Key "Dates" gives ">>> Dates <<<< ", the messages, then "- ----- -" with one
                    // dash per key character.
                    if (pCheckClass.Key != null) {
                        l2.Add(">>> " + pCheckClass.Key + " <<<< ");
                    } else {
                        l2.Add(">>>");
                    }
                    l2.AddRange(pCheckClass.Messages);
                    if (pCheckClass.Key != null) {
                        l2.Add("- " + new String('-', pCheckClass.Key.Length) + " -");
                    } else {
                        l2.Add("<<<");
                    }
                    AddMessages(l2);
                    break;
            }
        }

        /// <summary>
        /// Reference Message store
        /// </summary>
        public List<string> Messages {
            get {
                return (List<string>)Data[DATA_KEY_MESSAGE];
            }
        }


        /// <summary>
        /// List of messages prepared for Grid dataset
        /// </summary>
        public List<string> GetMessagesAsList {
            // Rebuilt on every read: the description line and own messages come first, then each
            // nested CheckClass's list, depth first.
            get {

                List<string> messaggi = new List<string>();

                // The description is printed only when this check has its own messages; nested
                // checks are still added when it has none.
                if (Messages.Count > 0)
                {
                    if (!string.IsNullOrEmpty(_description)) {
                        if (_textFormatters != null && _textFormatters.Description != null) {
                            messaggi.Add(_textFormatters.Description(_description));
                        } else {
                            messaggi.Add(TextFormatters.BuiltInDescription(_description));
                        }
                    }
                    messaggi.AddRange(Messages);
                }

                foreach (object obj in List)
                {
                    if (obj is CheckClass)
                    {
                        messaggi.AddRange(((CheckClass)obj).GetMessagesAsList);
                    }
                }

                return messaggi;
            }
        }

        /// <summary>
        /// Helper to build String from a List of messages using NewLine to separate
        /// </summary>
        /// <param name="errlist">List of messages</param>
        /// <returns>String Message</returns>
        public static string BuildMessage(List<string> errlist)
        {
            // Joins messages with Environment.NewLine and no trailing separator; an empty list
            // gives an empty string.
            System.Text.StringBuilder errmsg = new System.Text.StringBuilder();

            if (errlist.Count > 0)
            {

                // The separator starts as null so the first message is written without a leading
                // newline.
                string separator = null;

                foreach (string errstr in errlist)
                {
                    errmsg.Append(separator);
                    errmsg.Append(errstr);
                    separator = System.Environment.NewLine;
                }
            }
            return errmsg.ToString();
        }
    }
}
