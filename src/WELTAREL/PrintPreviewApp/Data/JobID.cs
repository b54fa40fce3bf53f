using System;

namespace WELTAREL.PrintPreviewApp.Data
{
    /// <summary>
    /// Encapsulates a unique ID for a print job or file.
    /// Each JobID is guaranteed to be never the same as others.
    /// </summary>
    public struct JobID : System.IComparable, System.IComparable<JobID>, System.IEquatable<JobID>
    {
        /// <summary>
        /// The only state in a JobID. Equality, ordering and the string form all come from this
        /// Guid.
        /// </summary>
        private Guid m_guid;

        private JobID(Guid guid)
        {
            m_guid = guid;
        }

        /// <summary>
        /// Create a brand new job id.
        /// </summary>
        /// <returns></returns>
        public static JobID NewJobID()
        {
            // Each call uses a fresh Guid.NewGuid, so two IDs created this way are distinct in
            // practice.
            return new JobID(Guid.NewGuid());
        }

        /// <summary>
        /// Returns the notation of a job id that doesn't really exist.
        /// </summary>
        public static JobID Empty
        {
            // Every Empty value compares equal to every other Empty value, and also to
            // default(JobID).
            get { return new JobID(Guid.Empty); }
        }

        /// <summary>
        /// Get string representation of the JobID. 
        /// The returned string should be unique for each different JobID.
        /// </summary>
        /// <returns>String representation of the JobID.</returns>
        public override String ToString()
        {
            return m_guid.ToString();
        }

        /// <summary>
        /// Determines whether the specified Object is a JobID which equals to current JobID.
        /// </summary>
        /// <param name="other">An Object that represents a JobID.</param>
        /// <returns>
        /// True if the specified Object is a JobID which is equal to the current JobID; otherwise false.
        /// </returns>
        public override bool Equals(object other)
        {
            bool isEqual = false;

            // If the runtime types of "other" argument do not match, then
            // the two objects are not equal period.  Otherwise, we can cast
            // "other" to JobID and compare2 the members one by one.
            // Note that it is thread-safe to use "GetType().FullName ==" to replace "GetType() ==".
            // Because the types are unique in one appdomain.
            if (other != null && other.GetType() == this.GetType())
            {
                JobID second = (JobID)other;

                if (second.m_guid.Equals(m_guid))
                {
                    isEqual = true;
                }
            }

            return isEqual;
        }

        /// <summary>
        /// Get hash code value to make the type could be used in a hashtable.
        /// </summary>
        /// <returns>The hash code of this instance.</returns>
        public override int GetHashCode()
        {
            // Two JobIDs with equal Guids produce the same hash, so this stays consistent with
            // Equals.
            return base.GetHashCode() ^ m_guid.GetHashCode();
        }

        /// <summary>
        /// Compare to a different JobID.
        /// If the other object is null,
        /// this JobID is always returned less than the other.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>An integer that indicates the compareTo result.</returns>
        public int CompareTo(object obj)
        {
            // Any non-null argument is cast to JobID, so passing an object of another type throws
            // InvalidCastException.
            if (obj != null)
            {
                JobID x = (JobID)obj;
                // Ordering follows Guid.CompareTo, so sorted job lists are ordered by Guid value,
                // not by creation time.
                return m_guid.CompareTo(x.m_guid);
            }

            return -1;
        }

        /// <summary>
        /// Compare to a different JobID.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        /// <returns>An integer that indicates the compareTo result.</returns>
        public int CompareTo(JobID other)
        {
            // Boxes the argument and goes through the object overload. A JobID can never be null,
            // so the -1 branch is not reached from here.
            return CompareTo((object)other);
        }

        /// <summary>
        /// Determines whether the specified JobID equals to current JobID.
        /// </summary>
        /// <param name="other">The JobID to compare.</param>
        /// <returns>True if they are the same; otherwise false.</returns>
        public bool Equals(JobID other)
        {
            // Boxes the argument so that both Equals overloads share one rule.
            return Equals((object)other);
        }

        /// <summary>
        /// Determines whether two specified JobIDs are the same value.
        /// </summary>
        /// <param name="x">A JobID for comparison.</param>
        /// <param name="y">A JobID for comparison.</param>
        /// <returns>True if x and y are the same; otherwise false.</returns>
        public static bool operator ==(JobID x, JobID y)
        {
            bool isEqual = false;
            // Compares the Guids directly, without boxing, and gives the same result as Equals.
            if (x.m_guid.Equals(y.m_guid))
            {
                isEqual = true;
            }

            return isEqual;
        }

        /// <summary>
        /// Determines whether two specified JobIDs are not the same value.
        /// </summary>
        /// <param name="x">A JobID for comparison.</param>
        /// <param name="y">A JobID for comparison.</param>
        /// <returns>True if x and y are not the same; otherwise false.</returns>
        public static bool operator !=(JobID x, JobID y)
        {
            bool isNotEqual = false;
            isNotEqual = !(x == y);

            return isNotEqual;
        }
    }
}
