/*
 * Maps each data-access interface from DRALEVIA.IDateAccess to a concrete class created by
 * reflection from a back-end assembly named by the WebDAL app setting, so callers code against the
 * interfaces and configuration picks the back-end. The setting is read once into a static readonly
 * field, and every factory method uses it twice: as the assembly name given to Assembly.Load and
 * as the namespace prefix of the class name. Each method builds the full class name, loads the
 * assembly, creates an instance through its public parameterless constructor and casts it to the
 * interface. Nothing is cached, the class cannot be instantiated, and the methods share no mutable
 * state and need no call order.
 */
using System.Configuration;
using DRALEVIA.IDateAccess;
namespace DRALEVIA.DBFactory
{
	/// <summary>
	/// 建立 DataAccess 抽象类的实例
	/// </summary>
	public sealed class DataAccess
	{
		/// <summary> 
		/// 取得Web.config配置文件的DLL路径,格式如:WebDAL
		/// </summary>
		private static readonly string path = ConfigurationManager.AppSettings["WebDAL"];

		/// <summary>
		/// 建立DataAccess构造(建立实例)，留空方法
		/// </summary>
		private DataAccess() { }

		#region 抽象类库元素信息


		/// <summary>
		/// 提供对数据库NewsDiscuss表的安全访问
		/// </summary>
		/// <returns>返回NewsDiscuss类的实例</returns>
		public static INewsDiscuss CreateNewsDiscuss()
		{
			// With a setting of Dal.Sql this gives Dal.Sql.NewsDiscuss, so the back-end assembly's
			// simple name must equal the namespace of its classes. If the WebDAL key is absent,
			// path is null and the concatenation still succeeds with .NewsDiscuss; the failure
			// shows up on the next line.
			string className = path + ".NewsDiscuss";
			// Assembly.Load throws ArgumentNullException when path is null and
			// FileNotFoundException when no assembly of that name is found. CreateInstance matches
			// the name case-sensitively and returns null when no such type exists, and the cast
			// lets that null through. A type without a public parameterless constructor throws
			// MissingMethodException, and an exception inside that constructor arrives wrapped in
			// TargetInvocationException. A type that does not implement INewsDiscuss makes the
			// cast throw InvalidCastException.
			INewsDiscuss objType = (INewsDiscuss)System.Reflection.Assembly.Load(path).CreateInstance(className);
			// The caller gets a new object on every call, or null when the class name was not
			// found; no null check is made here.
			return objType;
		}

		/// <summary>
		/// 提供对数据库OrderForm表的安全访问
		/// </summary>
		/// <returns>返回OrderForm类的实例</returns>
		public static IOrderForm CreateOrderForm()
		{
			// Every factory below repeats these three steps and differs only in this suffix and
			// the target interface; with Dal.Sql the name here is Dal.Sql.OrderForm.
			string className = path + ".OrderForm";
			// Assembly.Load runs on each call; once the assembly is loaded into the application
			// domain, later calls resolve to that loaded assembly.
			IOrderForm objType = (IOrderForm)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Keyword表的安全访问
		/// </summary>
		/// <returns>返回Keyword类的实例</returns>
		public static IKeyword CreateKeyword()
		{
			// The suffix must match the back-end class exactly, case included: a class declared as
			// KeyWord would not match Dal.Sql.Keyword, and the method would return null.
			string className = path + ".Keyword";
			IKeyword objType = (IKeyword)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库KeywordTimes表的安全访问
		/// </summary>
		/// <returns>返回KeywordTimes类的实例</returns>
		public static IKeywordTimes CreateKeywordTimes()
		{
			// Lookup is by full name only, so when KeywordTimes is absent from the back-end the
			// result is null rather than an instance of the Keyword class.
			string className = path + ".KeywordTimes";
			IKeywordTimes objType = (IKeywordTimes)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UsercontestTimes表的安全访问
		/// </summary>
		/// <returns>返回UsercontestTimes类的实例</returns>
		public static IUsercontestTimes CreateUsercontestTimes()
		{
			// The lower-case c in UsercontestTimes is part of the lookup key; the back-end class
			// has to be spelled the same way.
			string className = path + ".UsercontestTimes";
			IUsercontestTimes objType = (IUsercontestTimes)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库SearchKey表的安全访问
		/// </summary>
		/// <returns>返回SearchKey类的实例</returns>
		public static ISearchKey CreateSearchKey()
		{
			// A SearchKey class nested in another type or placed in a sub-namespace has a
			// different full name and is not found by this lookup.
			string className = path + ".SearchKey";
			ISearchKey objType = (ISearchKey)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ChargeNews表的安全访问
		/// </summary>
		/// <returns>返回ChargeNews类的实例</returns>
		public static IChargeNews CreateChargeNews()
		{
			// Because nothing is cached, two calls yield two distinct ChargeNews objects.
			string className = path + ".ChargeNews";
			IChargeNews objType = (IChargeNews)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ChargeNewsSet表的安全访问
		/// </summary>
		/// <returns>返回ChargeNewsSet类的实例</returns>
		public static IChargeNewsSet CreateChargeNewsSet()
		{
			// Resolves Dal.Sql.ChargeNewsSet, a different class from the one CreateChargeNews
			// creates.
			string className = path + ".ChargeNewsSet";
			IChargeNewsSet objType = (IChargeNewsSet)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库AccountConsumption表的安全访问
		/// </summary>
		/// <returns>返回AccountConsumption类的实例</returns>
		public static IAccountConsumption CreateAccountConsumption()
		{
			// The path field is read once, when the class is first used, so a later edit to the
			// WebDAL setting is not seen by this factory within the same application domain.
			string className = path + ".AccountConsumption";
			IAccountConsumption objType = (IAccountConsumption)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FictitiouConsumption表的安全访问
		/// </summary>
		/// <returns>返回FictitiouConsumption类的实例</returns>
		public static IFictitiouConsumption CreateFictitiouConsumption()
		{
			// The suffix FictitiouConsumption is used as written; the back-end class must carry
			// that exact spelling.
			string className = path + ".FictitiouConsumption";
			IFictitiouConsumption objType = (IFictitiouConsumption)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库HtmlSetURL表的安全访问
		/// </summary>
		/// <returns>返回HtmlSetURL类的实例</returns>
		public static IHtmlSetURL CreateHtmlSetURL()
		{
			// Mixed casing such as HtmlSetURL must match the declared class character for
			// character; HTMLPageSet further down uses different casing and is a separate name.
			string className = path + ".HtmlSetURL";
			IHtmlSetURL objType = (IHtmlSetURL)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FaithiSet表的安全访问
		/// </summary>
		/// <returns>返回FaithiSet类的实例</returns>
		public static IFaithSet FaithiSet()
		{
			// This method has no Create prefix and builds Dal.Sql.FaithiSet, while CreateFaithSet
			// builds Dal.Sql.FaithSet; both return IFaithSet, so which class a caller gets depends
			// on which method it calls.
			string className = path + ".FaithiSet";
			IFaithSet objType = (IFaithSet)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Resume表的安全访问
		/// </summary>
		/// <returns>返回Resume类的实例</returns>
		public static IResume CreateResume()
		{
			string className = path + ".Resume";
			// If the back-end Resume type exists but does not implement IResume, the direct cast
			// throws InvalidCastException instead of returning null.
			IResume objType = (IResume)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Area表的安全访问
		/// </summary>
		/// <returns>返回Area类的实例</returns>
		public static IArea CreateArea()
		{
			// Builds Dal.Sql.Area; CreateAreaInfo also returns IArea but from the AreaInfo class,
			// so both back-end classes must implement IArea.
			string className = path + ".Area";
			IArea objType = (IArea)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Individual表的安全访问
		/// </summary>
		/// <returns>返回Individual类的实例</returns>
		public static IIndividual CreateIndividual()
		{
			// Individual is resolved the same way; the back-end class may implement further
			// interfaces, but callers see it only through IIndividual.
			string className = path + ".Individual";
			IIndividual objType = (IIndividual)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Certificate表的安全访问
		/// </summary>
		/// <returns>返回Certificate类的实例</returns>
		public static ICertificate CreateCertificate()
		{
			// Dal.Sql.Certificate must be a concrete class; its public parameterless constructor
			// is the only one CreateInstance(string) will call.
			string className = path + ".Certificate";
			ICertificate objType = (ICertificate)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FaithSet表的安全访问
		/// </summary>
		/// <returns>返回FaithSet类的实例</returns>
		public static IFaithSet CreateFaithSet()
		{
			// The counterpart of FaithiSet above: same interface, but the suffix here is FaithSet,
			// without the i.
			string className = path + ".FaithSet";
			IFaithSet objType = (IFaithSet)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Show表的安全访问
		/// </summary>
		/// <returns>返回Show类的实例</returns>
		public static IShow CreateShow()
		{
			// With Dal.Sql the lookup key is Dal.Sql.Show; a back-end ShowType class does not
			// satisfy it.
			string className = path + ".Show";
			IShow objType = (IShow)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ShowType表的安全访问
		/// </summary>
		/// <returns>返回ShowType类的实例</returns>
		public static IShowType CreateShowType()
		{
			string className = path + ".ShowType";
			// Any exception raised while the ShowType constructor runs reaches the caller wrapped
			// in TargetInvocationException, with the original as its inner exception.
			IShowType objType = (IShowType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库InviteBusinessType表的安全访问
		/// </summary>
		/// <returns>返回InviteBusinessType类的实例</returns>
		public static IInviteBusinessType CreateInviteBusinessType()
		{
			// Resolves Dal.Sql.InviteBusinessType; the later InviteBusinessmanInfo method uses its
			// own, unrelated class name.
			string className = path + ".InviteBusinessType";
			IInviteBusinessType objType = (IInviteBusinessType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库MachiningType表的安全访问
		/// </summary>
		/// <returns>返回MachiningType类的实例</returns>
		public static IMachiningType CreateMachiningType()
		{
			// A null return here means the loaded assembly has no type named
			// Dal.Sql.MachiningType; a missing assembly throws instead of returning null.
			string className = path + ".MachiningType";
			IMachiningType objType = (IMachiningType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ServiceType表的安全访问
		/// </summary>
		/// <returns>返回ServiceType类的实例</returns>
		public static IServiceType CreateServiceType()
		{
			// ServiceType and ServiceInfo, further down, are separate classes, each found only by
			// its own full name.
			string className = path + ".ServiceType";
			IServiceType objType = (IServiceType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库AreaInfo表的安全访问
		/// </summary>
		/// <returns>返回AreaInfo类的实例</returns>
		public static IArea CreateAreaInfo()
		{
			// Loads Dal.Sql.AreaInfo yet casts it to IArea, the same interface CreateArea returns,
			// from a different back-end class.
			string className = path + ".AreaInfo";
			IArea objType = (IArea)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Ad表的安全访问
		/// </summary>
		/// <returns>返回Ad类的实例</returns>
		public static IAd CreateAd()
		{
			// Short suffixes such as Ad still get the full namespace prefix; with Dal.Sql the name
			// is Dal.Sql.Ad.
			string className = path + ".Ad";
			IAd objType = (IAd)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Admin表的安全访问
		/// </summary>
		/// <returns>返回Admin类的实例</returns>
		public static IAdmin CreateAdmin()
		{
			// Dal.Sql.Admin is created anew per call; the factory keeps no reference to the
			// returned object.
			string className = path + ".Admin";
			IAdmin objType = (IAdmin)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库AdPlace表的安全访问
		/// </summary>
		/// <returns>返回AdPlace类的实例</returns>
		public static IAdPlace CreateAdPlace()
		{
			string className = path + ".AdPlace";
			IAdPlace objType = (IAdPlace)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库AdPlaceType表的安全访问
		/// </summary>
		/// <returns>返回AdPlaceType类的实例</returns>
		public static IAdPlaceType CreateAdPlaceType()
		{
			// The suffix string is not checked by the compiler, so renaming the back-end
			// AdPlaceType class without changing this literal makes the method return null at run
			// time.
			string className = path + ".AdPlaceType";
			IAdPlaceType objType = (IAdPlaceType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Attachment表的安全访问
		/// </summary>
		/// <returns>返回Attachment类的实例</returns>
		public static IAttachment CreateAttachment()
		{
			// Builds Dal.Sql.Attachment; the interface cast is the only type check applied to the
			// created object.
			string className = path + ".Attachment";
			IAttachment objType = (IAttachment)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Auditing表的安全访问
		/// </summary>
		/// <returns>返回Auditing类的实例</returns>
		public static IAuditing CreateAuditing()
		{
			// If the application's config file cannot be read, the error surfaces on the first
			// call to any method here, wrapped in TypeInitializationException, because path is set
			// in the type initializer.
			string className = path + ".Auditing";
			IAuditing objType = (IAuditing)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Brand表的安全访问
		/// </summary>
		/// <returns>返回Brand类的实例</returns>
		public static IBrand CreateBrand()
		{
			// Dal.Sql.Brand is looked up only in the assembly named by path; a Brand class in any
			// other loaded assembly is not considered.
			string className = path + ".Brand";
			IBrand objType = (IBrand)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库City表的安全访问
		/// </summary>
		/// <returns>返回City类的实例</returns>
		public static ICity CreateCity()
		{
			// City follows the same steps; any failure here, such as a missing assembly, is not
			// caught and propagates to the caller.
			string className = path + ".City";
			ICity objType = (ICity)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库DelegateInfo表的安全访问
		/// </summary>
		/// <returns>返回DelegateInfo类的实例</returns>
		public static IDelegateInfo CreateDelegateInfo()
		{
			// The DelegateInfo suffix gives Dal.Sql.DelegateInfo for a Dal.Sql setting.
			string className = path + ".DelegateInfo";
			IDelegateInfo objType = (IDelegateInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Demand表的安全访问
		/// </summary>
		/// <returns>返回Demand类的实例</returns>
		public static IDemand CreateDemand()
		{
			// Demand resolves as Dal.Sql.Demand, independent of the Supply method further down.
			string className = path + ".Demand";
			IDemand objType = (IDemand)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Engageinfo表的安全访问
		/// </summary>
		/// <returns>返回Engageinfo类的实例</returns>
		public static IEngageinfo CreateEngageinfo()
		{
			// The lower-case i in Engageinfo is kept in the lookup, so a class declared EngageInfo
			// would not match.
			string className = path + ".Engageinfo";
			IEngageinfo objType = (IEngageinfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Favorite表的安全访问
		/// </summary>
		/// <returns>返回Favorite类的实例</returns>
		public static IFavorite CreateFavorite()
		{
			string className = path + ".Favorite";
			IFavorite objType = (IFavorite)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FiltrateKeyWord表的安全访问
		/// </summary>
		/// <returns>返回FiltrateKeyWord类的实例</returns>
		public static IFiltrateKeyWord CreateFiltrateKeyWord()
		{
			// The capital W in FiltrateKeyWord differs from the Keyword suffix used earlier; each
			// must match its own back-end class exactly.
			string className = path + ".FiltrateKeyWord";
			IFiltrateKeyWord objType = (IFiltrateKeyWord)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Finance表的安全访问
		/// </summary>
		/// <returns>返回Finance类的实例</returns>
		public static IFinance CreateFinance()
		{
			// Dal.Sql.Finance and, in the next method, Dal.Sql.FinanceType are two separate
			// lookups.
			string className = path + ".Finance";
			IFinance objType = (IFinance)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FinanceType表的安全访问
		/// </summary>
		/// <returns>返回FinanceType类的实例</returns>
		public static IFinanceType CreateFinanceType()
		{
			// If FinanceType exists but its only constructors take parameters, CreateInstance
			// throws MissingMethodException rather than returning null.
			string className = path + ".FinanceType";
			IFinanceType objType = (IFinanceType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FriendLink表的安全访问
		/// </summary>
		/// <returns>返回FriendLink类的实例</returns>
		public static IFriendLink CreateFriendLink()
		{
			// Produces Dal.Sql.FriendLink; the returned object is typed only as IFriendLink.
			string className = path + ".FriendLink";
			IFriendLink objType = (IFriendLink)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库FriendLinkSort表的安全访问
		/// </summary>
		/// <returns>返回FriendLinkSort类的实例</returns>
		public static IFriendLinkSort CreateFriendLinkSort()
		{
			// FriendLinkSort is a separate class from FriendLink; neither method calls the other.
			string className = path + ".FriendLinkSort";
			IFriendLinkSort objType = (IFriendLinkSort)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库HTMLPageSet表的安全访问
		/// </summary>
		/// <returns>返回HTMLPageSet类的实例</returns>
		public static IHTMLPageSet CreateHTMLPageSet()
		{
			// The all-capitals HTML prefix here must match the back-end class, which differs in
			// casing from HtmlSetURL above.
			string className = path + ".HTMLPageSet";
			IHTMLPageSet objType = (IHTMLPageSet)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库InviteBusinessmanInfo表的安全访问
		/// </summary>
		/// <returns>返回InviteBusinessmanInfo类的实例</returns>
		public static IInviteBusinessmanInfo CreateInviteBusinessmanInfo()
		{
			string className = path + ".InviteBusinessmanInfo";
			IInviteBusinessmanInfo objType = (IInviteBusinessmanInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Label表的安全访问
		/// </summary>
		/// <returns>返回Label类的实例</returns>
		public static ILabel CreateLabel()
		{
			// Label is qualified by the configured namespace, so it does not clash with types
			// called Label elsewhere.
			string className = path + ".Label";
			ILabel objType = (ILabel)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库LabelType表的安全访问
		/// </summary>
		/// <returns>返回LabelType类的实例</returns>
		public static ILabelType CreateLabelType()
		{
			// Dal.Sql.LabelType is created with no constructor arguments.
			string className = path + ".LabelType";
			ILabelType objType = (ILabelType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Log表的安全访问
		/// </summary>
		/// <returns>返回Log类的实例</returns>
		public static ILog CreateLog()
		{
			// Builds Dal.Sql.Log and returns it as ILog without calling any of its members.
			string className = path + ".Log";
			ILog objType = (ILog)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Message表的安全访问
		/// </summary>
		/// <returns>返回Message类的实例</returns>
		public static IMessage CreateMessage()
		{
			// Message resolves to Dal.Sql.Message; SysMessage and ExpressMessage further down are
			// different classes.
			string className = path + ".Message";
			IMessage objType = (IMessage)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Mode表的安全访问
		/// </summary>
		/// <returns>返回Mode类的实例</returns>
		public static IMode CreateMode()
		{
			// Dal.Sql.Mode; a null return still reaches the caller because the cast accepts null.
			string className = path + ".Mode";
			IMode objType = (IMode)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库News表的安全访问
		/// </summary>
		/// <returns>返回News类的实例</returns>
		public static INews CreateNews()
		{
			// News shares its prefix with NewsAuthor, NewsOrigin and NewsTitles below, but each is
			// its own lookup.
			string className = path + ".News";
			INews objType = (INews)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库NewsAuthor表的安全访问
		/// </summary>
		/// <returns>返回NewsAuthor类的实例</returns>
		public static INewsAuthor CreateNewsAuthor()
		{
			string className = path + ".NewsAuthor";
			INewsAuthor objType = (INewsAuthor)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库NewsOrigin表的安全访问
		/// </summary>
		/// <returns>返回NewsOrigin类的实例</returns>
		public static INewsOrigin CreateNewsOrigin()
		{
			// NewsOrigin is found only when the back-end declares it under the exact configured
			// namespace.
			string className = path + ".NewsOrigin";
			INewsOrigin objType = (INewsOrigin)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库NewsTitles表的安全访问
		/// </summary>
		/// <returns>返回NewsTitles类的实例</returns>
		public static INewsTitles CreateNewsTitle()
		{
			// The class name carries a trailing s, NewsTitles, while the method is
			// CreateNewsTitle; the string, not the method name, decides which class is loaded.
			string className = path + ".NewsTitles";
			INewsTitles objType = (INewsTitles)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Poll表的安全访问
		/// </summary>
		/// <returns>返回Poll类的实例</returns>
		public static IPoll CreatePoll()
		{
			string className = path + ".Poll";
			IPoll objType = (IPoll)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库PollOption表的安全访问
		/// </summary>
		/// <returns>返回PollOption类的实例</returns>
		public static IPollOption CreatePollOption()
		{
			// PollOption is resolved independently of Poll, so one can be present in the back-end
			// while the other returns null.
			string className = path + ".PollOption";
			IPollOption objType = (IPollOption)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Feedback表的安全访问
		/// </summary>
		/// <returns>返回Feedback类的实例</returns>
		public static IFeedback CreateFeedback()
		{
			string className = path + ".Feedback";
			IFeedback objType = (IFeedback)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库PayMathod表的安全访问
		/// </summary>
		/// <returns>返回PayMathod类的实例</returns>
		public static IPayMathod CreatePayMathod()
		{
			// The suffix PayMathod is spelled as the interface IPayMathod; the back-end class must
			// use the same spelling.
			string className = path + ".PayMathod";
			IPayMathod objType = (IPayMathod)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Post表的安全访问
		/// </summary>
		/// <returns>返回Post类的实例</returns>
		public static IPost CreatePost()
		{
			// As everywhere here, the cast to IPost is a direct cast, so a wrong type throws
			// instead of yielding null.
			string className = path + ".Post";
			IPost objType = (IPost)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Product表的安全访问
		/// </summary>
		/// <returns>返回Product类的实例</returns>
		public static IProduct CreateProduct()
		{
			// Product, ProductType, UserProductType and BrandType each map to their own class;
			// this one is Dal.Sql.Product.
			string className = path + ".Product";
			IProduct objType = (IProduct)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ProductType表的安全访问
		/// </summary>
		/// <returns>返回ProductType类的实例</returns>
		public static IProductType CreateProductType()
		{
			// ProductType is created with its parameterless constructor and returned without
			// further setup.
			string className = path + ".ProductType";
			IProductType objType = (IProductType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库XY_CompanyProductType表的安全访问
		/// </summary>
		/// <returns>返回UserProductType类的实例</returns>
		public static IUserProductType CreateUserProductType()
		{
			// The class name used is UserProductType, which is what the lookup needs regardless of
			// the table named in the summary above.
			string className = path + ".UserProductType";
			IUserProductType objType = (IUserProductType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库BrandType表的安全访问
		/// </summary>
		/// <returns>返回BrandType类的实例</returns>
		public static IBrandType CreateBrandType()
		{
			// Dal.Sql.BrandType is separate from the Brand class created by CreateBrand.
			string className = path + ".BrandType";
			IBrandType objType = (IBrandType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Role表的安全访问
		/// </summary>
		/// <returns>返回Role类的实例</returns>
		public static IRole CreateRole()
		{
			// Role resolves to Dal.Sql.Role; no role data is read here, only the object is
			// created.
			string className = path + ".Role";
			IRole objType = (IRole)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库SendEmail表的安全访问
		/// </summary>
		/// <returns>返回SendEmail类的实例</returns>
		public static ISendEmail CreateSendEmail()
		{
			// Creating the SendEmail object runs only its parameterless constructor; nothing is
			// sent by this method.
			string className = path + ".SendEmail";
			ISendEmail objType = (ISendEmail)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Server表的安全访问
		/// </summary>
		/// <returns>返回Server类的实例</returns>
		public static IServer CreateServer()
		{
			string className = path + ".Server";
			IServer objType = (IServer)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ServiceInfo表的安全访问
		/// </summary>
		/// <returns>返回ServiceInfo类的实例</returns>
		public static IServiceInfo CreateServiceInfo()
		{
			// ServiceInfo is a different lookup from ServiceType above.
			string className = path + ".ServiceInfo";
			IServiceInfo objType = (IServiceInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Supply表的安全访问
		/// </summary>
		/// <returns>返回Supply类的实例</returns>
		public static ISupply CreateSupply()
		{
			string className = path + ".Supply";
			ISupply objType = (ISupply)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Template表的安全访问
		/// </summary>
		/// <returns>返回Template类的实例</returns>
		public static ITemplate CreateTemplate()
		{
			// Template resolves to Dal.Sql.Template and is returned as ITemplate.
			string className = path + ".Template";
			ITemplate objType = (ITemplate)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserAccount表的安全访问
		/// </summary>
		/// <returns>返回UserAccount类的实例</returns>
		public static IUserAccount CreateUserAccount()
		{
			// Each User-prefixed suffix from here on is a distinct class name; this one is
			// Dal.Sql.UserAccount.
			string className = path + ".UserAccount";
			IUserAccount objType = (IUserAccount)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库u_UserAnnounce表的安全访问
		/// </summary>
		/// <returns>返回UserAnnounce类的实例</returns>
		public static IUserAnnounce CreateUserAnnounce()
		{
			// UserAnnounce is looked up by this short name, whatever the table named in the
			// summary is called.
			string className = path + ".UserAnnounce";
			IUserAnnounce objType = (IUserAnnounce)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserFictitiouCount表的安全访问
		/// </summary>
		/// <returns>返回UserFictitiouCount类的实例</returns>
		public static IUserFictitiouCount CreateUserFictitiouCount()
		{
			// The suffix UserFictitiouCount keeps the same spelling as FictitiouConsumption above;
			// both strings must match their classes exactly.
			string className = path + ".UserFictitiouCount";
			IUserFictitiouCount objType = (IUserFictitiouCount)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserGradePopedom表的安全访问
		/// </summary>
		/// <returns>返回UserGradePopedom类的实例</returns>
		public static IUserGradePopedom CreateUserGradePopedom()
		{
			// UserGradePopedom and UserPopedom, further down, are two classes; the lookup never
			// treats one as the other.
			string className = path + ".UserGradePopedom";
			IUserGradePopedom objType = (IUserGradePopedom)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserGradeRelation表的安全访问
		/// </summary>
		/// <returns>返回UserGradeRelation类的实例</returns>
		public static IUserGradeRelation CreateUserGradeRelation()
		{
			string className = path + ".UserGradeRelation";
			IUserGradeRelation objType = (IUserGradeRelation)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserGrade表的安全访问
		/// </summary>
		/// <returns>返回UserGrade类的实例</returns>
		public static IUserGrade CreateUserGread()
		{
			// The method is named CreateUserGread but the string says UserGrade, and only the
			// string decides which class is loaded.
			string className = path + ".UserGrade";
			IUserGrade objType = (IUserGrade)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserInfo表的安全访问
		/// </summary>
		/// <returns>返回UserInfo类的实例</returns>
		public static IUserInfo CreateUserInfo()
		{
			// UserInfo resolves to Dal.Sql.UserInfo; an absent class gives null, an absent
			// assembly an exception.
			string className = path + ".UserInfo";
			IUserInfo objType = (IUserInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserInputMoney表的安全访问
		/// </summary>
		/// <returns>返回UserInputMoney类的实例</returns>
		public static IUserInputMoney CreateUserInputMoney()
		{
			// Dal.Sql.UserInputMoney; only the object is created here, with no other work done.
			string className = path + ".UserInputMoney";
			IUserInputMoney objType = (IUserInputMoney)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserInvoice表的安全访问
		/// </summary>
		/// <returns>返回UserInvoice类的实例</returns>
		public static IUserInvoice CreateUserInvoice()
		{
			// UserInvoice follows the common pattern: load, create, cast.
			string className = path + ".UserInvoice";
			IUserInvoice objType = (IUserInvoice)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserLogin表的安全访问
		/// </summary>
		/// <returns>返回UserLogin类的实例</returns>
		public static IUserLogin CreateUserLogin()
		{
			// Dal.Sql.UserLogin is created without arguments; the factory knows nothing about the
			// instance beyond IUserLogin.
			string className = path + ".UserLogin";
			IUserLogin objType = (IUserLogin)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserNews表的安全访问
		/// </summary>
		/// <returns>返回UserNews类的实例</returns>
		public static IUserNews CreateUserNews()
		{
			// UserNews is a distinct class from News; each lookup uses its full name.
			string className = path + ".UserNews";
			IUserNews objType = (IUserNews)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserPopedom表的安全访问
		/// </summary>
		/// <returns>返回UserPopedom类的实例</returns>
		public static IUserPopedom CreateUserPopedom()
		{
			string className = path + ".UserPopedom";
			IUserPopedom objType = (IUserPopedom)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserReg表的安全访问
		/// </summary>
		/// <returns>返回UserReg类的实例</returns>
		public static IUserReg CreateUserReg()
		{
			// UserReg resolves to Dal.Sql.UserReg; exceptions from its constructor arrive as
			// TargetInvocationException.
			string className = path + ".UserReg";
			IUserReg objType = (IUserReg)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserRemit表的安全访问
		/// </summary>
		/// <returns>返回UserRemit类的实例</returns>
		public static IUserRemit CreateUserRemit()
		{
			string className = path + ".UserRemit";
			IUserRemit objType = (IUserRemit)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserType表的安全访问
		/// </summary>
		/// <returns>返回UserType类的实例</returns>
		public static IUserType CreateUserType()
		{
			// UserType is resolved under the same namespace prefix as every other class here.
			string className = path + ".UserType";
			IUserType objType = (IUserType)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ClassLabel表的安全访问
		/// </summary>
		/// <returns>返回ClassLabel类的实例</returns>
		public static IClassLabel CreateClassLabel()
		{
			// Dal.Sql.ClassLabel, separate from the Label and LabelType classes.
			string className = path + ".ClassLabel";
			IClassLabel objType = (IClassLabel)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}
		/// <summary>
		/// Builds Dal.Sql.XYClass and returns it as IXYClass, in the same way as the documented
		/// factories above.
		/// </summary>
		public static IXYClass CreateXYClass()
		{
			string className = path + ".XYClass";
			IXYClass objType = (IXYClass)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}
		/// <summary>
		/// Builds Dal.Sql.XYInfo and returns it as IXYInfo; a missing XYInfo class gives null.
		/// </summary>
		public static IXYInfo CreateXYInfo()
		{
			string className = path + ".XYInfo";
			IXYInfo objType = (IXYInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}
        /// <summary>
        /// To add a new table, add its interface to DRALEVIA.IDateAccess, put a public class with a
        /// public parameterless constructor under the configured namespace in the back-end
        /// assembly, and add a method here that uses that exact short class name. Every back-end
        /// assembly that WebDAL may point to needs the same class, or this method returns null
        /// under that configuration.
        /// </summary>
        public static IUserData CreateUserData()
        {
            string className = path + ".UserData";
            IUserData objType=(IUserData)System.Reflection.Assembly.Load(path).CreateInstance(className);
            return objType;
        }

        /// <summary>
        /// Creates Dal.Sql.ExpressMessage and returns it as IExpressMessage; a null result means
        /// that class is absent from the back-end.
        /// </summary>
        public static IExpressMessage CreateExpressMessage()
        {
            string className = path + ".ExpressMessage";
            IExpressMessage objType = (IExpressMessage)System.Reflection.Assembly.Load(path).CreateInstance(className);
            return objType;
        }

        /// <summary>
        /// Creates Dal.Sql.OnlineJoin through its parameterless constructor and returns it as
        /// IOnlineJoin.
        /// </summary>
        public static IOnlineJoin CreateOnlineJoin()
        {
            string className = path + ".OnlineJoin";
            IOnlineJoin objType = (IOnlineJoin)System.Reflection.Assembly.Load(path).CreateInstance(className);
            return objType;
        }

		/// <summary>
		/// 提供对数据库AnomulyNews表的安全访问
		/// </summary>
		/// <returns>返回AnomulyNews类的实例</returns>
		public static IAnomulyNews CreateAnomulyNews()
		{
			// The suffix AnomulyNews is spelled as the interface IAnomulyNews and must match the
			// back-end class exactly.
			string className = path + ".AnomulyNews";
			IAnomulyNews objType = (IAnomulyNews)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Field表的安全访问
		/// </summary>
		/// <returns>返回Field类的实例</returns>
		public static IField CreateField()
		{
			// Dal.Sql.Field; the short name Field is qualified by the configured namespace before
			// lookup.
			string className = path + ".Field";
			IField objType = (IField)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库IndexSEO表的安全访问
		/// </summary>
		/// <returns>返回IndexSEO类的实例</returns>
		public static IIndexSEO CreateIndexSEO()
		{
			// IndexSEO and SEOInfo below keep their upper-case SEO, which the case-sensitive
			// lookup requires.
			string className = path + ".IndexSEO";
			IIndexSEO objType = (IIndexSEO)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库SEOInfo表的安全访问
		/// </summary>
		/// <returns>返回SEOInfo类的实例</returns>
		public static ISEOInfo CreateSEOInfo()
		{
			string className = path + ".SEOInfo";
			ISEOInfo objType = (ISEOInfo)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库ShopAbout表的安全访问
		/// </summary>
		/// <returns>返回ShopAbout类的实例</returns>
		public static IShopAbout CreateShopAbout()
		{
			string className = path + ".ShopAbout";
			IShopAbout objType = (IShopAbout)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库SysMessage表的安全访问
		/// </summary>
		/// <returns>返回SysMessage类的实例</returns>
		public static ISysMessage CreateSysMessage()
		{
			// SysMessage is a different class from Message, looked up by its own full name.
			string className = path + ".SysMessage";
			ISysMessage objType = (ISysMessage)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库Topic表的安全访问
		/// </summary>
		/// <returns>返回Topic类的实例</returns>
		public static ITopic CreateTopic()
		{
			// Dal.Sql.Topic; TopicClass in the next method is a separate lookup.
			string className = path + ".Topic";
			ITopic objType = (ITopic)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库TopicClass表的安全访问
		/// </summary>
		/// <returns>返回TopicClass类的实例</returns>
		public static ITopicClass CreateTopicClass()
		{
			// TopicClass is created with no arguments and returned as ITopicClass.
			string className = path + ".TopicClass";
			ITopicClass objType = (ITopicClass)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		/// <summary>
		/// 提供对数据库UserRefurbishSet表的安全访问
		/// </summary>
		/// <returns>返回UserRefurbishSet类的实例</returns>
		public static IUserRefurbishSet CreateUserRefurbishSet()
		{
			// Dal.Sql.UserRefurbishSet; like every method here, it returns a new object or null
			// and lets loading and construction exceptions reach the caller.
			string className = path + ".UserRefurbishSet";
			IUserRefurbishSet objType = (IUserRefurbishSet)System.Reflection.Assembly.Load(path).CreateInstance(className);
			return objType;
		}

		#endregion
	}
}
