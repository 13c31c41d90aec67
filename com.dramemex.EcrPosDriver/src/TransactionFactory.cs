/*
 * Keeps one shared factory, created on first request, that builds Transaction objects for a given
 * TransactionType and logs each creation at INFO level. The static constructor sets up the logger
 * before any member runs, passing it a caller identity from getCallerId.
 */
using System;
using ikvm.@internal;

namespace com.dramemex.EcrPosDriver
{
	public sealed class TransactionFactory : java.lang.Object
	{
		private static TransactionFactory instance = null;

		private static CallerID callerId;

		private static readonly java.util.logging.Logger logger;

		public static void initializeClass()
		{
		}

		[IKVM.Attributes.LineNumberTable(41)]
		private TransactionFactory()
		{
		}

		[IKVM.Attributes.LineNumberTable(52)]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synchronized)]
		public static TransactionFactory getInstance()
		{
			// Locking on the class object makes the null check and assignment one step, so
			// concurrent first calls still create one instance.
			lock (ClassLiteral<TransactionFactory>.Value)
			{
				if (instance == null)
				{
					logger.log(java.util.logging.Level.INFO, "Creating new TransactionFactory instance.");
					instance = new TransactionFactory();
				}
				return instance;
			}
		}

		[IKVM.Attributes.LineNumberTable(63)]
		public Transaction createTransaction(TransactionType transactionType)
		{
			// A null transactionType throws here, before any Transaction is built.
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Creating new Transaction object of type ").append(transactionType.name()).append(".")
				.toString());
			return new Transaction(transactionType);
		}

		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				// Created on first call and reused afterwards.
				callerId = new FactoryCallerID();
			}
			return callerId;
		}

		static TransactionFactory()
		{
			logger = java.util.logging.Logger.getLogger(ClassLiteral<TransactionFactory>.Value.getName(), getCallerId());
		}

		private sealed class FactoryCallerID : CallerID
		{
			internal FactoryCallerID()
			{
			}
		}
	}
}
