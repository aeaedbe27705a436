/*
 * Singleton that creates protobuf request messages with their common request header already
 * attached. BuildBasicMessage uses reflection to create T, its nested PBRequest and a fresh
 * PBCommonRequest. BuildCommonMessage then adds the session token and, once a token exists, the
 * mail checksum and a fixed instance checksum. BuildLoginMessage adds only the instance checksum.
 * Callers fill in request fields and the version afterwards.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
	using System;
	using System.Security.Cryptography;
	using System.Text;
	using com.zenmera.highlordserver.proto.rpc;
	using LittleEmpire2.GameLogic.Controller;
	using LittleEmpire2.GameLogic.DataSystem;

	public class HttpMessageBuilder
	{
		static private HttpMessageBuilder _instance;

		public static HttpMessageBuilder Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Holds the MD5 digest computed once in the static constructor; BuildCommonMessage
		/// attaches it to every request sent with a token.
		/// </summary>
		static private byte[] instaceInstance;
		private HttpMessageBuilder()
		{

		}

		/// <summary>
		/// Runs once before the first use of the type, so Instance is never null and the digest is
		/// computed a single time.
		/// </summary>
		static HttpMessageBuilder()
		{
			_instance = new HttpMessageBuilder();
			var md5Hash = new MD5CryptoServiceProvider();
			instaceInstance = md5Hash.ComputeHash(Encoding.UTF8.GetBytes("always-pull".ToString()));
		}
        
        /// <summary>
		/// Builds the common message.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
		public T BuildCommonMessage<T>() where T : class,new()
		{
			PBCommonRequest cr;
			T message = BuildBasicMessage<T>(out cr);
			cr.token = DataSysUser.Token;
			// While no token exists, md5, instanceMd5 and instanceMd5Specified are left unset.
			if (cr.token != null)
			{
				// The current MailController.MailBuffer is sent as md5 and logged as
				// dash-separated hex via BitConverter.ToString.
				cr.md5 = MailController.Instance.MailBuffer;
				Logger.Log("Sent mailing checksum: " + BitConverter.ToString(cr.md5));
				cr.instanceMd5 = instaceInstance;
				cr.instanceMd5Specified = true;
			}

			return message;
		}

		/// <summary>
		/// Builds the login message.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T BuildLoginMessage<T>() where T : class,new()
		{
			PBCommonRequest cr;
			T message = BuildBasicMessage<T>(out cr);

			var md5Hash = new MD5CryptoServiceProvider();
			// Hashes the same string as the static constructor, so these bytes equal
			// instaceInstance; no token is set on login messages.
			byte[] bytesToHash = md5Hash.ComputeHash(Encoding.UTF8.GetBytes("always-pull".ToString()));
			cr.instanceMd5Specified = true;
			cr.instanceMd5 = bytesToHash;
			Logger.Log("Sent instance checksum(on login): " + BitConverter.ToString(cr.instanceMd5));

			return message;
		}
        
		private T BuildBasicMessage<T>(out PBCommonRequest commonRequest) where T : class,new()
		{
			//version is set outside
			commonRequest = new PBCommonRequest();
			
			var msgType = typeof(T);
			var message = new T();
            // set missing common request
            var prop = msgType.GetProperty("commonRequest");
            prop.SetValue(message, commonRequest, null);
            
			var requestType = msgType.GetNestedType("PBRequest");
			var request = Activator.CreateInstance(requestType);
            prop = msgType.GetProperty("request");
            prop.SetValue(message, request, null);

			return message;
        }
	}
}
