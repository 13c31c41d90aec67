/*
 * Immutable result of a card authorization: how the card was read, the outcome, and a block of TLV
 * data, each set once in a constructor. The five-argument constructor passes the request and
 * response packets to TrackedOperation. The three-argument one uses the parameterless base
 * constructor instead. The history members below only forward to the base class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.dramemex.EcrPosDriver
{
	public class AuthorizationResponse : TrackedOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CardReadType cardReadType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AuthorizationResult authorizationResult;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private TlvBlock tlvBlock;

		[LineNumberTable(new byte[]
		{
			159, 154, 104, 103,
			103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AuthorizationResponse(CardReadType cardReadType, AuthorizationResult authorizationResult, TlvBlock tlvBlock)
			: base()
		{
			this.cardReadType = cardReadType;
			this.authorizationResult = authorizationResult;
			this.tlvBlock = tlvBlock;
		}

		[LineNumberTable(new byte[]
		{
			159, 161, 108, 103,
			103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AuthorizationResponse(CardReadType cardReadType, AuthorizationResult authorizationResult, TlvBlock tlvBlock, EcrPosPacket request, EcrPosPacket response)
			: base(request, response)
		{
			this.cardReadType = cardReadType;
			this.authorizationResult = authorizationResult;
			this.tlvBlock = tlvBlock;
		}

		/// <summary>
		/// The constructors do not check their arguments, so any of these getters can return null.
		/// </summary>
		public virtual CardReadType getCardReadType()
		{
			return cardReadType;
		}

		public virtual AuthorizationResult getAuthorizationResult()
		{
			return authorizationResult;
		}

		public virtual TlvBlock getTlvBlock()
		{
			return tlvBlock;
		}

		/// <summary>
		/// Returns the base history unchanged, so this type exposes the same list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)6)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override List getHistory()
		{
			return base.getHistory();
		}

		/// <summary>
		/// Forwards straight to base.historyAdd. addToHistory below does the same, so both names
		/// add the packet to one shared history.
		/// </summary>
		[NameSig("<accessstub>0|historyAdd", "(Lcom.dramemex.EcrPosDriver.EcrPosPacket;)V")]
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		protected internal void historyAdd(EcrPosPacket p)
		{
			base.historyAdd(p);
		}

		[HideFromJava]
		protected internal void addToHistory(EcrPosPacket packet)
		{
			base.historyAdd(packet);
		}
	}
}
