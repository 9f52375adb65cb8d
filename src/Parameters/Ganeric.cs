/*
 * Holds six same-typed values: current, base, max, max base, recovery and recovery base. Each
 * property setter stores a value only when Equals reports a change, then calls the subscribers
 * with the NotifyType of that field. Writing the public m_ fields directly sends no notification.
 */
using System;

namespace Parameters
{
	[System.Serializable]
	public class Ganeric<T>
	{
		public T m_value;
		public T m_valueBase;
		public T m_max;
		public T m_maxBase;
		public T m_recovery;
		public T m_recoveryBase;
		
		public delegate void ChangedNotify( Ganeric<T> value, NotifyType notifyType );
		ChangedNotify m_delegate;
		
		public T Value { 
			get { return m_value; }
			set { if( m_value.Equals(value) == false ) {
					m_value = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.Value );
				}
			}
		}
		public T ValueBase { 
			get { return m_valueBase; }
			set { if( m_valueBase.Equals(value) == false ) {
					m_valueBase = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.ValueBase );
				}
			}
		}
		public T Max { 
			get { return m_max; }
			set { if( m_max.Equals(value) == false ) {
					m_max = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.Max );
				}
			}
		}
		public T MaxBase { 
			get { return m_maxBase; }
			set { if( m_maxBase.Equals(value) == false ) {
					m_maxBase = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.MaxBase );
				}
			}
		}
		public T Recovery { 
			get { return m_recovery; }
			set { if( m_recovery.Equals(value) == false ) {
					m_recovery = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.Recovery );
				}
			}
		}
		public T RecoveryBase { 
			get { return m_recoveryBase; }
			set { if( m_recoveryBase.Equals(value) == false ) {
					m_recoveryBase = value;
					if( m_delegate != null ) m_delegate( this, NotifyType.RecoveryBase );
				}
			}
		}
		
		/// <summary>
		/// With bCall set, the whole combined delegate runs with NotifyType.All, so existing
		/// subscribers are called as well as the new one.
		/// </summary>
		public void AddDelegate( ChangedNotify del, bool bCall = false ) {
			if( m_delegate == null ) {
				m_delegate  = del;
				if( bCall ) m_delegate( this, NotifyType.All );
			}
			else {
				m_delegate += del;
				if( bCall ) m_delegate( this, NotifyType.All );
			}
		}
		
		public void RemoveDelegate( ChangedNotify del ) {
			m_delegate -= del;
		}
		
		public void RemoveAllDelegate() {
			m_delegate = null;
		}
	}
}
