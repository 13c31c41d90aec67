/*
 * Records the packets of one operation in the order they were added, with a request followed by
 * its response when built from a pair. Every access locks the list. getHistory returns a new list
 * with a new packet made from each stored one, so changes to the returned list do not reach the
 * history.
 */
using System.Runtime.CompilerServices;
using java.util;

namespace com.dramemex.EcrPosDriver
{
	public class TrackedOperation : java.lang.Object
	{
		[IKVM.Attributes.Signature("Ljava/util/LinkedList<Lcom/dramemex/EcrPosDriver/EcrPosPacket;>;")]
		private readonly LinkedList localHistory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void historyAdd(EcrPosPacket newPacket)
		{
			lock (this.localHistory)
			{
				this.localHistory.addLast(newPacket);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TrackedOperation()
		{
			this.localHistory = new LinkedList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TrackedOperation(EcrPosPacket request, EcrPosPacket response)
		{
			this.localHistory = new LinkedList();
			// historyAdd is virtual and called from this constructor, so a subclass override runs
			// before that subclass's own constructor body.
			historyAdd(request);
			historyAdd(response);
		}

		[IKVM.Attributes.Signature("()Ljava/util/List<Lcom/dramemex/EcrPosDriver/EcrPosPacket;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getHistory()
		{
			lock (this.localHistory)
			{
				LinkedList list = new LinkedList();
				Iterator iterator = this.localHistory.iterator();
				while (iterator.hasNext())
				{
					EcrPosPacket p = (EcrPosPacket)iterator.next();
					list.addLast(new EcrPosPacket(p));
				}

				return list;
			}
		}
	}
}
