/*
 * Wraps a value with its own null flag so that any value, including value types like int or
 * DateTime, can be marked absent; Id is the case fixed to long.
 */
namespace Sql2Cs
{
    public class Variant<T>
    {
        private T m_val;
        private bool m_isNull;

        public T Value
        {
            get { return m_val; }
            set
            {
                // Assigning a value always clears the null flag, so setting Value marks the
                // variant present.
                m_isNull = false;
                m_val = value;
            }
        }

        public bool IsNull
        {
            get { return m_isNull; }
            set { m_isNull = value; }
        }

        public Variant(T val)
        {
            m_val = val;
            m_isNull = false;
        }

        public Variant()
        {
            // m_val stays default(T), for example 0 for int, while IsNull reports true.
            m_isNull = true;
        }
    }

    public class Id : Variant<long>
    {
        public Id(long val)
            : base(val)
        {
        }
    }
}
