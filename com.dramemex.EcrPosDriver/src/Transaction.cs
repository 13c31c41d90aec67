/*
 * Holds the fields of one card-terminal transaction request, checks them in validate(), and then
 * ties the request to a single EcrPosDriver and freezes it. The expected order is: the setters
 * fill in fields, validate() checks them, bindToEcrPosDriver() attaches the driver, and dispatch()
 * marks the object as sent. After that, every setter throws TransactionAlreadyDispatchedException.
 * One shared lock object guards the setters, the binding, the dispatched flag and validation. The
 * four per-item lists are kept at the same length by setNumberOfItems, and the item accessors rely
 * on that length to decide which indexes are in range.
 */
namespace com.dramemex.EcrPosDriver
{
	
	
	/// <summary>
	/// Extends TrackedOperation and adds no state of its own to it; historyAdd only forwards
	/// packets to the base class.
	/// </summary>
	public class Transaction : TrackedOperation
	{
		/// <summary>
		/// Created in the static constructor under the EcrPosDriver class name, so these messages
		/// go to the same logger category as the driver's.
		/// </summary>
		private static readonly global::java.util.logging.Logger logger;
		
		/// <summary>
		/// Fixed at construction. validate() reads it to decide whether an authorization code is
		/// required.
		/// </summary>
		private readonly TransactionType transactionType;
		
		/// <summary>
		/// Null until bindToEcrPosDriver succeeds. It can be assigned at most once, and dispatch()
		/// depends on it being non-null.
		/// </summary>
		private EcrPosDriver ecrPosDriver;
		
		/// <summary>
		/// A boxed flag that the constructor sets to false. Only dispatch() sets it to true, and no
		/// shown code sets it back to false.
		/// </summary>
		private global::java.lang.Boolean dispatched;
		
		/// <summary>
		/// Every mutator and validate() lock on this. The plain getters read their fields without
		/// it.
		/// </summary>
		private readonly object @lock;
		
		/// <summary>
		/// All int amounts start at -1 to mean "not set". validate() rejects a negative
		/// transactionAmount, so a request that never sets it fails. An unset cashback of -1
		/// passes, because -1 is never greater than a non-negative transaction amount.
		/// </summary>
		private int transactionAmount;
		
		private int cashbackAmount;
		
		private int tipAmount;
		
		private int surchargeFeeAmount;
		
		private int foreignGoodsAmount;
		
		private string currencyCode;
		
		private string magneticCardData;
		
		private CardType cardType;
		
		private string cardOrderType;
		
		private string trackData;
		
		private string commercialCode;
		
		private string clerkId;
		
		/// <summary>
		/// Starts at -1. validate() only checks this value against an upper limit.
		/// </summary>
		private int merchantProfileId;
		
		private int maxCashbackAmount;
		
		private string authorizationCode;
		
		private string ecrTransactionId;
		
		/// <summary>
		/// Starts at -1. setNumberOfItems caps it at 33, and it is the bound that every item
		/// accessor checks against.
		/// </summary>
		private int numberOfItems;
		
		/// <summary>
		/// Four parallel lists indexed by item number. They are null while there are no items and
		/// otherwise always hold exactly numberOfItems entries.
		/// </summary>
		private global::java.util.List itemsIds;
		
		private global::java.util.List itemsQuantities;
		
		private global::java.util.List itemsAmounts;
		
		private global::java.util.List itemsSettlementIds;
		
		/// <summary>
		/// Opaque caller data. It is stored and returned as it is, and validate() never looks at
		/// it.
		/// </summary>
		private object auxiliaryData;
		
		public virtual string getEcrTransactionId()
		{
			return this.ecrTransactionId;
		}
		
		public virtual TransactionType getTransactionType()
		{
			return this.transactionType;
		}
		
		public virtual int getTransactionAmount()
		{
			return this.transactionAmount;
		}
		
		public virtual int getCashbackAmount()
		{
			return this.cashbackAmount;
		}
		
		public virtual int getTipAmount()
		{
			return this.tipAmount;
		}
		
		public virtual int getSurchargeFeeAmount()
		{
			return this.surchargeFeeAmount;
		}
		
		public virtual int getForeignGoodsAmount()
		{
			return this.foreignGoodsAmount;
		}
		
		public virtual string getCurrencyCode()
		{
			return this.currencyCode;
		}
		
		public virtual string getMagneticCardData()
		{
			return this.magneticCardData;
		}
		
		public virtual CardType getCardType()
		{
			return this.cardType;
		}
		
		public virtual string getCardOrderType()
		{
			return this.cardOrderType;
		}
		
		public virtual string getTrackData()
		{
			return this.trackData;
		}
		
		public virtual string getCommercialCode()
		{
			return this.commercialCode;
		}
		
		public virtual string getClerkId()
		{
			return this.clerkId;
		}
		
		public virtual int getMerchantProfileId()
		{
			return this.merchantProfileId;
		}
		
		public virtual int getMaxCashbackAmount()
		{
			return this.maxCashbackAmount;
		}
		
		public virtual string getAuthorizationCode()
		{
			return this.authorizationCode;
		}
		
		/// <summary>
		/// Taken under the lock so that it sees a binding made on another thread. Returns null if
		/// the object has not been bound yet.
		/// </summary>
		internal virtual EcrPosDriver getBoundEcrPosDriver()
		{
			lock (this.@lock)
			{
				return this.ecrPosDriver;
			}
		}
		
		/// <summary>
		/// Logs the main values and then checks each rule in turn, throwing
		/// TransactionInvalidException at the first one that fails. Optional string fields are
		/// skipped when null, so only the fields that were actually set are checked.
		/// </summary>
		public virtual void validate()
		{
			lock (this.@lock)
			{
				logger.log(global::java.util.logging.Level.INFO, "Validating transaction object...");
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Transaction type: ").append(this.transactionType.name()).toString());
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Transaction amount: ").append(this.transactionAmount).toString());
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Cashback amount: ").append(this.cashbackAmount).toString());
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Tip amount: ").append(this.tipAmount).toString());
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Surcharge fee amount: ").append(this.surchargeFeeAmount).toString());
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Foreign goods amount: ").append(this.foreignGoodsAmount).toString());
				{
					// Zero is allowed here; only a negative amount is refused, which includes the
					// unset value -1.
					if (transactionAmount < 0)
					{
						throw new TransactionInvalidException("Transaction amount < 0.");
					}
				}
				{
					// Each secondary amount is compared with transactionAmount on its own, not
					// added together. For example, an amount of 100 with cashback 60 and tip 60
					// passes every check.
					if (cashbackAmount > transactionAmount)
					{
						throw new TransactionInvalidException("Cashback amount > transaction amount.");
					}
				}
				{
					if (tipAmount > transactionAmount)
					{
						throw new TransactionInvalidException("Tip amount > transaction amount.");
					}
				}
				{
					if (surchargeFeeAmount > transactionAmount)
					{
						throw new TransactionInvalidException("Surcharge fee amount > transaction amount.");
					}
				}
				{
					if (foreignGoodsAmount > transactionAmount)
					{
						throw new TransactionInvalidException("Foreign goods amount > transaction amount.");
					}
				}
				{
					// Must be exactly three characters, all accepted by Util.isNumeric.
					if (currencyCode != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Currency code: ").append(currencyCode).toString());
						if (global::java.lang.String.instancehelper_isEmpty(currencyCode) || global::java.lang.String.instancehelper_length(currencyCode) != 3 || !Util.isNumeric(currencyCode).booleanValue())
						{
							throw new TransactionInvalidException("Invalid currency code.");
						}
					}
				}
				{
					if (magneticCardData != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Magnetic card data length: ").append(global::java.lang.String.instancehelper_length(magneticCardData)).toString());
						// Requires exactly 40 numeric characters. Once magnetic data is present,
						// the card type and the card order type become mandatory as well.
						if (global::java.lang.String.instancehelper_isEmpty(magneticCardData) || global::java.lang.String.instancehelper_length(magneticCardData) != 40 || !Util.isNumeric(magneticCardData).booleanValue())
						{
							throw new TransactionInvalidException("Invalid magnetic card data.");
						}
						if (this.cardType == null)
						{
							throw new TransactionInvalidException("Invalid card type.");
						}
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Card type: ").append(this.cardType).toString());
						// Must be three characters accepted by Util.isAlpha. This field is only
						// checked when magnetic card data is present.
						if (cardOrderType == null || global::java.lang.String.instancehelper_isEmpty(cardOrderType) || global::java.lang.String.instancehelper_length(cardOrderType) != 3 || !Util.isAlpha(cardOrderType).booleanValue())
						{
							throw new TransactionInvalidException("Invalid card order type.");
						}
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Card order type: ").append(cardOrderType).toString());
					}
				}
				{
					if (trackData != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Track data length: ").append(global::java.lang.String.instancehelper_length(trackData)).toString());
						// Only the length is checked, which must be 1 to 999 characters; the
						// content is not examined.
						if (global::java.lang.String.instancehelper_isEmpty(trackData) || global::java.lang.String.instancehelper_length(trackData) > 999)
						{
							throw new TransactionInvalidException("Track data invalid.");
						}
					}
				}
				{
					if (commercialCode != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Commercial code: ").append(commercialCode).toString());
						// Must be exactly three characters accepted by Util.isNumeric.
						if (global::java.lang.String.instancehelper_isEmpty(commercialCode) || global::java.lang.String.instancehelper_length(commercialCode) != 3 || !Util.isNumeric(commercialCode).booleanValue())
						{
							throw new TransactionInvalidException("Invalid commercial code.");
						}
					}
				}
				{
					if (clerkId != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Clerk ID: ").append(clerkId).toString());
						// Must be exactly six characters accepted by Util.isAlphanumeric.
						if (global::java.lang.String.instancehelper_isEmpty(clerkId) || global::java.lang.String.instancehelper_length(clerkId) != 6 || !Util.isAlphanumeric(clerkId).booleanValue())
						{
							throw new TransactionInvalidException("Invalid clerk id.");
						}
					}
				}
				logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Merchant profile id: ").append(merchantProfileId).toString());
				{
					// This check only refuses values above 99.
					if (merchantProfileId > 99)
					{
						throw new TransactionInvalidException("Merchant profile ID must be between 1 and 99.");
					}
				}
				{
					// Only these four preauthorization types require a six-character alphanumeric
					// authorization code. For every other type the code is not checked at all,
					// whatever it holds.
					if (this.transactionType == TransactionType.REDUCE_PREAUTHORIZATION || this.transactionType == TransactionType.PREAUTHORIZATION_COMPLETION || this.transactionType == TransactionType.INCREASE_PREAUTHORIZATION || this.transactionType == TransactionType.CANCEL_PREAUTHORIZATION)
					{
						if (authorizationCode == null || global::java.lang.String.instancehelper_isEmpty(authorizationCode) || global::java.lang.String.instancehelper_length(authorizationCode) != 6 || !Util.isAlphanumeric(authorizationCode).booleanValue())
						{
							throw new TransactionInvalidException("Invalid authorization code.");
						}
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("Authorization code: ").append(authorizationCode).toString());
					}
				}
				{
					if (ecrTransactionId != null)
					{
						logger.log(global::java.util.logging.Level.INFO, new global::java.lang.StringBuilder().append("ECR transaction id: ").append(ecrTransactionId).toString());
						// Must be numeric and two to six characters long. For example, "7" is
						// rejected, while "000123" is accepted.
						if (global::java.lang.String.instancehelper_isEmpty(ecrTransactionId) || global::java.lang.String.instancehelper_length(ecrTransactionId) < 2 || global::java.lang.String.instancehelper_length(ecrTransactionId) > 6 || !Util.isNumeric(ecrTransactionId).booleanValue())
						{
							throw new TransactionInvalidException("Invalid ECR transaction ID.");
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A null driver throws NullPointerException. A second bind throws
		/// TransactionBoundToPosException, even if it passes the same driver, so each Transaction
		/// can be used with only one driver.
		/// </summary>
		internal virtual void bindToEcrPosDriver(EcrPosDriver driver)
		{
			lock (this.@lock)
			{
				{
					if (driver == null)
					{
						throw new global::java.lang.NullPointerException("Cannot bind Transaction to null EcrPosDriver.");
					}
				}
				if (this.ecrPosDriver == null)
				{
					logger.log(global::java.util.logging.Level.INFO, "Binding transaction object to EcrPosDriver instance.");
					this.ecrPosDriver = driver;
				}
				else
				{
					throw new TransactionBoundToPosException("Transaction object already bound to EcrPosDriver instance.");
				}
			}
		}
		
		/// <summary>
		/// Does nothing if the object is not bound, so calling it before bindToEcrPosDriver leaves
		/// the setters open. Calling it again changes nothing.
		/// </summary>
		internal virtual void dispatch()
		{
			lock (this.@lock)
			{
				{
					if (this.ecrPosDriver != null)
					{
						logger.log(global::java.util.logging.Level.INFO, "Marking transaction object as dispatched.");
						dispatched = global::java.lang.Boolean.valueOf(true);
					}
				}
			}
		}
		
		/// <summary>
		/// Internal, so instances are created only inside this assembly. The type of the
		/// transaction is the one value that cannot change later.
		/// </summary>
		internal Transaction(TransactionType type)
		{
			@lock = new global::java.lang.Object();
			transactionAmount = -1;
			cashbackAmount = -1;
			tipAmount = -1;
			surchargeFeeAmount = -1;
			foreignGoodsAmount = -1;
			currencyCode = null;
			magneticCardData = null;
			cardType = null;
			cardOrderType = null;
			trackData = null;
			commercialCode = null;
			clerkId = null;
			merchantProfileId = -1;
			maxCashbackAmount = -1;
			authorizationCode = null;
			ecrTransactionId = null;
			numberOfItems = -1;
			itemsIds = null;
			itemsQuantities = null;
			itemsAmounts = null;
			itemsSettlementIds = null;
			auxiliaryData = null;
			this.transactionType = type;
			this.ecrPosDriver = null;
			// The flag starts as a boxed false, so the setters can call booleanValue() on it
			// without a null check.
			dispatched = global::java.lang.Boolean.valueOf(false);
		}
		
		/// <summary>
		/// Read under the lock so that it sees a dispatch made on another thread.
		/// </summary>
		internal virtual global::java.lang.Boolean isDispatched()
		{
			lock (this.@lock)
			{
				return dispatched;
			}
		}
		
		/// <summary>
		/// All the simple setters follow the same pattern: they refuse changes after dispatch and
		/// otherwise store the value unchecked. Range and format checks are left to validate().
		/// </summary>
		public virtual void setTransactionAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.transactionAmount = amount;
			}
		}
		
		public virtual void setCashbackAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.cashbackAmount = amount;
			}
		}
		
		public virtual void setTipAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.tipAmount = amount;
			}
		}
		
		public virtual void setSurchargeFeeAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.surchargeFeeAmount = amount;
			}
		}
		
		public virtual void setForeignGoodsAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.foreignGoodsAmount = amount;
			}
		}
		
		public virtual void setCurrencyCode(string code)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.currencyCode = code;
			}
		}
		
		public virtual void setMagneticCardData(string data)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.magneticCardData = data;
			}
		}
		
		public virtual void setCardType(CardType type)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.cardType = type;
			}
		}
		
		public virtual void setCardOrderType(string type)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.cardOrderType = type;
			}
		}
		
		public virtual void setTrackData(string data)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.trackData = data;
			}
		}
		
		public virtual void setCommercialCode(string code)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.commercialCode = code;
			}
		}
		
		public virtual void setClerkId(string id)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.clerkId = id;
			}
		}
		
		public virtual void setMerchantProfileId(int id)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.merchantProfileId = id;
			}
		}
		
		public virtual void setMaxCashbackAmount(int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.maxCashbackAmount = amount;
			}
		}
		
		public virtual void setAuthorizationCode(string code)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.authorizationCode = code;
			}
		}
		
		public virtual void setEcrTransactionId(string id)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.ecrTransactionId = id;
			}
		}
		
		/// <summary>
		/// Changes the size of the four item lists to match the new count, keeping entries that
		/// still fit. The lock and the dispatched check work as in the other setters.
		/// </summary>
		public virtual void setNumberOfItems(int number)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				numberOfItems = number;
				// A count of zero or less drops all four lists. After that, every item index is
				// greater than numberOfItems - 1, so the item setters return early and the getters
				// return their not-found values.
				if (numberOfItems <= 0)
				{
					itemsIds = null;
					itemsQuantities = null;
					itemsAmounts = null;
					itemsSettlementIds = null;
					return;
				}
				// Larger counts are silently capped. For example, setNumberOfItems(40) leaves 33
				// items.
				if (numberOfItems > 33)
				{
					numberOfItems = 33;
				}
				// The lists are created only when first needed and are kept afterwards, so
				// shrinking and then growing the count keeps the entries that survived.
				if (itemsIds == null)
				{
					itemsIds = new global::java.util.ArrayList();
				}
				if (itemsQuantities == null)
				{
					itemsQuantities = new global::java.util.ArrayList();
				}
				if (itemsAmounts == null)
				{
					itemsAmounts = new global::java.util.ArrayList();
				}
				if (itemsSettlementIds == null)
				{
					itemsSettlementIds = new global::java.util.ArrayList();
				}
				// Clearing a subList view removes the trailing entries from the list itself. For
				// example, going from 5 items to 3 removes indexes 3 and 4.
				if (itemsIds.size() > numberOfItems)
				{
					itemsIds.subList(numberOfItems, itemsIds.size()).clear();
				}
				if (itemsQuantities.size() > numberOfItems)
				{
					itemsQuantities.subList(numberOfItems, itemsQuantities.size()).clear();
				}
				if (itemsAmounts.size() > numberOfItems)
				{
					itemsAmounts.subList(numberOfItems, itemsAmounts.size()).clear();
				}
				if (itemsSettlementIds.size() > numberOfItems)
				{
					itemsSettlementIds.subList(numberOfItems, itemsSettlementIds.size()).clear();
				}
				// New slots are filled with null for ids and settlement ids and with -1 for
				// quantities and amounts.
				while (itemsIds.size() < numberOfItems)
				{
					itemsIds.add(null);
				}
				while (itemsQuantities.size() < numberOfItems)
				{
					itemsQuantities.add(global::java.lang.Integer.valueOf(-1));
				}
				while (itemsAmounts.size() < numberOfItems)
				{
					itemsAmounts.add(global::java.lang.Integer.valueOf(-1));
				}
				while (itemsSettlementIds.size() < numberOfItems)
				{
					itemsSettlementIds.add(null);
				}
			}
		}
		
		public virtual int getNumberOfItems()
		{
			return this.numberOfItems;
		}
		
		/// <summary>
		/// An index outside 0..numberOfItems-1 is ignored without an error. The bound check relies
		/// on the lists being the size that setNumberOfItems gave them.
		/// </summary>
		public virtual void setItemId(int item, string id)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				{
					if (item < 0)
					{
						return;
					}
				}
				{
					if (item > numberOfItems - 1)
					{
						return;
					}
				}
				itemsIds.@set(item, id);
			}
		}
		
		/// <summary>
		/// Reads without taking the lock. Null is returned both for an index out of range and for a
		/// slot that was never set.
		/// </summary>
		public virtual string getItemId(int item)
		{
			{
				if (item < 0)
				{
					return null;
				}
			}
			{
				if (item > numberOfItems - 1)
				{
					return null;
				}
			}
			return (string)itemsIds.@get(item);
		}
		
		public virtual void setItemQuantity(int item, int quantity)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				{
					if (item < 0)
					{
						return;
					}
				}
				{
					if (item > numberOfItems - 1)
					{
						return;
					}
				}
				itemsQuantities.@set(item, global::java.lang.Integer.valueOf(quantity));
			}
		}
		
		/// <summary>
		/// Returns -1 both for an index out of range and for a padded slot that was never set, so a
		/// caller cannot tell these two cases apart.
		/// </summary>
		public virtual int getItemQuantity(int item)
		{
			{
				if (item < 0)
				{
					return -1;
				}
			}
			{
				if (item > numberOfItems - 1)
				{
					return -1;
				}
			}
			// The slot always holds an Integer, because both the padding and setItemQuantity store
			// boxed ints.
			return ((global::java.lang.Integer)itemsQuantities.@get(item)).intValue();
		}
		
		public virtual void setItemAmount(int item, int amount)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				{
					if (item < 0)
					{
						return;
					}
				}
				{
					if (item > numberOfItems - 1)
					{
						return;
					}
				}
				itemsAmounts.@set(item, global::java.lang.Integer.valueOf(amount));
			}
		}
		
		public virtual int getItemAmount(int item)
		{
			{
				if (item < 0)
				{
					return -1;
				}
			}
			{
				if (item > numberOfItems - 1)
				{
					return -1;
				}
			}
			// Same rules as getItemQuantity: -1 comes back for an index out of range or for an
			// amount that was never set.
			return ((global::java.lang.Integer)itemsAmounts.@get(item)).intValue();
		}
		
		public virtual void setItemSettlementId(int item, string settlementId)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				{
					if (item < 0)
					{
						return;
					}
				}
				{
					if (item > numberOfItems - 1)
					{
						return;
					}
				}
				itemsSettlementIds.@set(item, settlementId);
			}
		}
		
		/// <summary>
		/// Returns null for an index out of range or for a settlement id that was never set.
		/// </summary>
		public virtual string getItemSettlementId(int item)
		{
			{
				if (item < 0)
				{
					return null;
				}
			}
			{
				if (item > numberOfItems - 1)
				{
					return null;
				}
			}
			return (string)itemsSettlementIds.@get(item);
		}
		
		/// <summary>
		/// Follows the same dispatched guard as the other setters, and the value is kept by
		/// reference.
		/// </summary>
		public virtual void setAuxiliaryData(object aux)
		{
			lock (this.@lock)
			{
				{
					if (dispatched.booleanValue())
					{
						throw new TransactionAlreadyDispatchedException("Transaction object already dispatched.");
					}
				}
				this.auxiliaryData = aux;
			}
		}
		
		public virtual object getAuxiliaryData()
		{
			return this.auxiliaryData;
		}
		
		static Transaction()
		{
			// Runs once before the type is first used. It takes its logger name from the
			// EcrPosDriver class, not from Transaction.
			logger = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<EcrPosDriver>.Value.getName());
		}
		
		/// <summary>
		/// Hides the inherited member with 'new' and calls straight through to the base
		/// implementation, so that code in this assembly and in subclasses can record packets.
		/// </summary>
		protected internal new void historyAdd(EcrPosPacket packet)
		{
			base.historyAdd(packet);
		}
	}
}
