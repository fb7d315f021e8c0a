using System;

namespace Webweaver
{
    /// <summary>
    /// This class handles the response of a webweaver SOAP server to be easily readable
    /// </summary>
    public class HandleWebWeaverWebServiceResponseClass
    {

        /// <summary>
        /// a two-dimensional Hash Array containing the response given by the webweaver SOAP server.
        /// It contains the keys and values of the, as a normal WebweaverClient-program, given response by the webweaver SOAP server.
        /// In this Array we use for each (sub-)index the first index as a key and the second object in the same index-area as the related value, e.g.: [["result","0"],["data",[["hostname","..."]...]]...]
        /// </summary>
        private string[][] WebServiceResponse;

        /// <summary>
        /// An Object containing the Hash-Table response of a special webweaver call that is handled tht way.
        /// This Object is the response to a webweaver call like domainGet where an Array would otherwise be returned.
        /// </summary>
        private Object WebServiceResponseObject;

        /// <summary>
        /// This constructor assigns the webweaver SOAP servers response to an object to read.
        /// In this case it is in the HashArray style
        /// </summary>
        /// <param name="Response">a two-dimensional Array containing the webweaver response</param>
        public HandleWebWeaverWebServiceResponseClass(String[][] Response)
        {
            WebServiceResponse = Response;
        }

        /// <summary>
        /// This constructor assigns the webweave SOAP servers response to an object to read.
        /// In this case it the response is a special HashTable version
        /// </summary>
        /// <param name="Response">a Hashtable containing the calls response</param>
        public HandleWebWeaverWebServiceResponseClass(System.Collections.Hashtable Response)
        {
            WebServiceResponseObject = Response;
        }

        /// <summary>
        /// This method provides a normal function to get the value of a parameter if you specify the Parameter name by a String
        /// The method is used for HashArray response objects provided in the WebServiceResponse property. 
        /// </summary>
        /// <param name="ParameterName">The Name of the Parameter You want to get the Value from. The following Parameter names can be used: "data","result". Use result for getting the webweaver calls response result OR get the value of a special parameter (e.g. "result" or "hostname")</param>
        /// <returns>The Value of the specified parameter as a String. 0 for successfull webweaver-call, 1 for failed webweaver-call</returns>
        public string GetParameterValue(String ParameterName)
        {
            // handle result manually
            if (ParameterName.Equals("result"))
            {
                for (int i = 0; i <= WebServiceResponse.Length - 1; i++)
                {
                    if (WebServiceResponse[i][0].Equals(ParameterName) && WebServiceResponse[i][1].Equals("0"))
                    {
                        // we've found the corret webweaver response, so return 0 (successful)
                        return "0";
                    }
                }
                // no matching webweaver response found, so return 1 = error
                return "1";
            }
            else
            {
                // each another parameter, let's find out
                for (int i = 0; i <= WebServiceResponse.Length - 1; i++)
                {
                    if (WebServiceResponse[i][0].Equals(ParameterName))
                    {
                        return WebServiceResponse[i][1];
                    }
                }

                // nothing found
                return "";
            }

        }

        public Object GetParameterObject(String ParameterName)
        {
            for (int i = 0; i <= WebServiceResponse.Length - 1; i++)
            {
                if (WebServiceResponse[i][0].Equals(ParameterName))
                {
                    return WebServiceResponse[i][1];
                }
            }
            return null;
        }

        /// <summary>
        /// this function returns the number of elements in the hash array (respectively in the hash table)
        /// </summary>
        public int GetNumberOfReturnedParameters()
        {
            try
            {
                return WebServiceResponse.Length;
            }
            catch (Exception)
            {
                System.Collections.Hashtable Response = (System.Collections.Hashtable)WebServiceResponseObject;
                return Response.Count;
            }
            
        }


        /// <summary>
        /// This method is used to handle the complex multi dimensional hash array response of the webweaver SOAP server
        /// </summary>
        /// <param name="Input">Input The response of the webweaver SOAP server (normally "WebServiceResponse.data")</param>
        /// <param name="Level">Level The sub-level of the array to return (1 = from beginning, 2 = from first # we meet it)</param>
        /// <returns>An array of array containing the parameters of the webweaver request</returns>
        public string[][] HandleWebWeaverResponseHashArray(String Input, int Level)
        {
            if (Level == 1)
            {
                String[] firstResponse = Input.Split('#');

                // this is the result array of the first level (sub-arrays)
                String[][] result = new String[firstResponse.Length / 2][];
                int ArrayskipIter = 0;

                for (int i = 0; i <= firstResponse.Length / 2 - 1; i++)
                {
                    result[i] = new String[2];

                    result[i][0] = firstResponse[ArrayskipIter];
                    result[i][1] = firstResponse[ArrayskipIter + 1];
                    ArrayskipIter += 2;
                }

                return result;
            }
            else if (Level == 2)
            {
                String[] firstResponse = Input.Split('%');

                // this is the result array of the first level (sub-arrays)
                String[][] result = new String[firstResponse.Length / 2][];
                int ArrayskipIter = 0;

                for (int i = 0; i <= firstResponse.Length / 2 - 1; i++)
                {
                    result[i] = new String[2];

                    result[i][0] = firstResponse[ArrayskipIter];
                    result[i][1] = firstResponse[ArrayskipIter + 1];
                    ArrayskipIter += 2;
                }

                return result;
            }
            else if (Level == 3)
            {
                String[] firstResponse = Input.Split('§');

                // this is the result array of the first level (sub-arrays)
                String[][] result = new String[firstResponse.Length / 2][];
                int ArrayskipIter = 0;

                for (int i = 0; i <= firstResponse.Length / 2 - 1; i++)
                {
                    result[i] = new String[2];

                    result[i][0] = firstResponse[ArrayskipIter];
                    result[i][1] = firstResponse[ArrayskipIter + 1];
                    ArrayskipIter += 2;
                }

                return result;

            }

            else
            {
                return null;
            }

            
        }

        public string[] HandleWebWeaverResponseArrayList(string Input)
        {

            String[] ReturnArray = Input.Split('#');
            return ReturnArray;

        }

        public Object GetParameterValueFromHashTable(String ParameterName)
        {
            System.Collections.Hashtable Response = (System.Collections.Hashtable)WebServiceResponseObject;
            String Result = "false";
            try
            {
                foreach (System.Collections.DictionaryEntry entry in Response)
                {
                    if (ParameterName.Equals("result") || (ParameterName.Equals("return")))
                    {
                        // result needs to be handled 
                        if (entry.Key.ToString().StartsWith("return"))
                        {
                            if (entry.Value.ToString().Equals("OK"))
                            {
                                Result = "true";
                                continue;
                            }
                            return entry.Value.ToString();
                        }
                    }
                    else
                    {
                        // other value
                        if (entry.Key.Equals(ParameterName))
                        {
                            return entry.Value;
                        }
                    }
                }

                return Convert.ToBoolean(Result);
                
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int GetNumberOfOKCalledFunctions()
        {
            Int32 NumberOfOK = 0;
            try
            {
                System.Collections.Hashtable Response = (System.Collections.Hashtable)WebServiceResponseObject;
                foreach (System.Collections.DictionaryEntry entry in Response)
                {
                    if (entry.Key.ToString().StartsWith("return"))
                    {
                        // result needs to be handled 
                        
                        if (entry.Value.ToString().Equals("OK"))
                        {
                            NumberOfOK++;
                        }
                    }
                }

                return NumberOfOK;
            }
            catch (Exception)
            {
                return 0;
            }


        }

    }
    
}
