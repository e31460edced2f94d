/*
 * Adapts an untyped enumerator to IEnumerator<Service>. Each Current read runs the underlying
 * element through the supplied wrap delegate, and null elements come back as null without reaching
 * the delegate. MoveNext and Reset pass straight through.
 */
using System.Collections;
using System.Collections.Generic;

namespace nsoftware.IPWorksBLE {
  public class ServiceEnumerator : IEnumerator<Service> {
    private nsoftware.IPWorksBLE.Cryptography.WrapperDelegate Wrap;

    private IEnumerator m_Enumerator = null;
    internal ServiceEnumerator(IEnumerator enumerator, nsoftware.IPWorksBLE.Cryptography.WrapperDelegate wrap) {
      m_Enumerator = enumerator;
      Wrap = wrap;
    }

    /// <summary>
    /// Null check first, so the delegate never receives null.
    /// </summary>
    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    public Service Current {
      get {
        return (Service)WrapHelper(m_Enumerator.Current);
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return WrapHelper(m_Enumerator.Current);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }


    /// <summary>
    /// Drops the inner enumerator, so any later MoveNext, Reset or Current throws
    /// NullReferenceException.
    /// </summary>
    public void Dispose() {
      m_Enumerator = null;
    }
  }
}
