/*
 * Shared static helpers for a Unity game built on NGUI and HOTween. They cover UI camera lookup,
 * virtual screen size, hierarchy searches, gold drops, DES-encrypted file I/O, raycasts for ground
 * height and knockback targets, knockback tweens, Android bridge calls, pay-channel setup,
 * purchase dispatch, achievement lists, weapon recommendations and render or particle toggles.
 * Results are cached in private static fields on first use, and nothing in this class clears them:
 * screen size, max kill count, layer masks, device key, mobile type and per-scene road heights.
 * WriteFile and ReadFile take their key from getDesDeviceID, and ReadFile also runs the one-time
 * pay-channel setup in getMobilePhoneType. Purchases start in buyMoney or showMoneyPurchasePanel,
 * which choose an index into CsConst.CommodityMoneyCh. They end in afterBuyMoney or panelUnLock,
 * which act on GameData.buyTypeGlobal and usually set it back to BuyType.Null.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

using System.Collections;
using System.Collections.Generic;
using VelteLix;
using System.Linq;
using Holoville.HOTween;

public static class CommonFunction
{
    /// <summary>
    /// Map id read by IsMapAccessable, IsMapFinished and IsHelpDeadExistBattle. While it is 0, all
    /// three return false without consulting the stored data.
    /// </summary>
    public static int currentMapID = 0;

    /// <summary>
    /// Layer mask for GetBulletHit. It is built on first use, and 0 means it has not been built
    /// yet.
    /// </summary>
    private static int _bulletHitLayerValue = 0;
    /// <summary>
    /// Layer mask for GetDirectionDistancePosition. It is built lazily like the bullet mask, but it
    /// also includes the otherPlayer layer.
    /// </summary>
    private static int _directionHitLayerValue = 0;
    

    /// <summary>
    /// Cached 8-character DES key from getDesDeviceID. Once it is filled, every later encrypt or
    /// decrypt reuses it.
    /// </summary>
    private static string _deviceID = string.Empty;
    
    /// <summary>
    /// Time.time of the previous EatenGold call, used for its 0.2 second throttle.
    /// </summary>
    private static float _lastEatenGoldTime = 0;

    /// <summary>
    /// Highest kill level found in the kill table. 0 means not yet computed, so the table is
    /// scanned again while the result stays 0.
    /// </summary>
    private static int _maxKillCount = 0;
      
    
    /// <summary>
    /// Set to the pay channel name at the end of getMobilePhoneType. Once it is non-empty, later
    /// calls skip the whole setup.
    /// </summary>
    private static string _mobileType = string.Empty;

    private static GameObject _globalData = null;

    /// <summary>
    /// Virtual screen width and height, cached the first time ScreenW or ScreenH is read. A screen
    /// resize after that point is not reflected.
    /// </summary>
    private static float _screenW = 0;
    private static float _screenH = 0;

    /// <summary>
    /// Prefers the camera that NGUI is currently using for events. Otherwise it falls back to the
    /// camera that renders the "NGUI" layer, and returns null when neither exists.
    /// </summary>
    public static GameObject getUICamera()
    {
        //获取UI层的摄影机

        if (UICamera.eventHandler != null)
        {
            return UICamera.eventHandler.gameObject;
        }
        //用自带的方式去找指定层相应的相机.层是NGUI
        Camera tem = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI"));

        if (tem == null)
        {
            return null;
        }
        return tem.gameObject;
    }
    //找到UI层的最顶级容器
    public static GameObject getUIRoot()
    {
        //获取UI层的摄影机/这里有个UICamera类型的实例
        GameObject cameraObj = getUICamera();
        // The UI root is taken to be the camera's direct parent. A missing camera or a top-level
        // camera gives null.
        if (cameraObj == null || cameraObj.transform.parent == null)
        {
            return null;
        }
        return (cameraObj.transform.parent).gameObject;
    }

    /// <summary>
    /// Fits the real screen aspect into the design size normalScreenW by normalScreenH. On a wider
    /// screen the height stays at normalScreenH and the width grows in proportion; on a taller
    /// screen the width stays at normalScreenW and the height grows. The width is computed once and
    /// then cached.
    /// </summary>
    public static float ScreenW
    {
        get
        {
            if (_screenW == 0)
            {
                float height = 0;
                float width = GameConstants.normalScreenW;
                if ((float)Screen.width / (float)Screen.height >= GameConstants.normalScreenW / GameConstants.normalScreenH)
                {
                    height = GameConstants.normalScreenH;
                    width = GameConstants.normalScreenH / Screen.height * Screen.width;
                }
                else
                {
                    width = GameConstants.normalScreenW;
                    height = GameConstants.normalScreenW / Screen.width * Screen.height;
                }
                _screenW = width;
            }
            return _screenW;
        }
    }

    /// <summary>
    /// Repeats the ScreenW fit on its own and keeps the height instead. Either property can be read
    /// first.
    /// </summary>
    public static float ScreenH
    {
        get
        {
            if (_screenH == 0)
            {
                float height = 0;
                float width = GameConstants.normalScreenW;

                if ((float)Screen.width / (float)Screen.height >= GameConstants.normalScreenW / GameConstants.normalScreenH)
                {
                    height = GameConstants.normalScreenH;
                    width = GameConstants.normalScreenH / Screen.height * Screen.width;
                }
                else
                {
                    width = GameConstants.normalScreenW;
                    height = GameConstants.normalScreenW / Screen.width * Screen.height;
                }
                _screenH = height;
            }
            return _screenH;
        }
    }

    /// <summary>
    /// Walks up from the child itself and returns the first transform that carries a Rigidbody. The
    /// loop only tests transforms that still have a parent, so the topmost object is never tested;
    /// null comes back when nothing matches or the child is null.
    /// </summary>
    public static GameObject FindParentPlayerGo(GameObject child)
    {
        Rigidbody body = null;
        Transform parentTran = null;
        GameObject go = null;
        if (child == null)
        {
            return null;
        }
        parentTran = child.transform;


        while (parentTran.parent != null)
        {
            body = parentTran.gameObject.GetComponent<Rigidbody>();
            if (body != null)
            {
                go = parentTran.gameObject;
                break;
            }
            parentTran = parentTran.parent;
        }

        return go;
    }

    /// <summary>
    /// Returns the object just below the first transform whose name contains "GamePool", which is
    /// the pooled root of the child. For a chain C under B under GamePool, the walk checks C, then
    /// B, then reaches GamePool with parentGo set to B, so B is returned. A child named GamePool
    /// returns itself.
    /// </summary>
    public static GameObject FindParentRootGo(GameObject child)
    {
        Transform parentTran = null;
        GameObject go = null;
        GameObject parentGo = null;
        if (child == null)
        {
            return null;
        }
        parentTran = child.transform;
        parentGo = parentTran.gameObject;

        while (parentTran.parent != null)
        {
            if (parentTran.name.IndexOf("GamePool") >= 0)
            {
                go = parentGo;
                break;
            }
            parentGo = parentTran.gameObject;
            parentTran = parentTran.parent;
        }

        return go;
    }

    /// <summary>
    /// Parses every key of killZombieXMLLMap with StringUtil.chgInt and keeps the largest value.
    /// For keys "1", "5" and "3" the result is 5.
    /// </summary>
    public static int GetMaxKillCount()
    {
        if (_maxKillCount == 0)
        {
            ArrayList list = GameData.killZombieXMLLMap.getKeyList();
            int tempLevel = 0;
            for (int i = 0; i < list.Count; i++)
            {
                tempLevel = StringUtil.chgInt(list[i]);
                if (tempLevel > _maxKillCount)
                {
                    _maxKillCount = tempLevel;
                }
            }
        }
        return _maxKillCount;
    }

    //判断是不是iphone
    public static bool getiPhoneOriPad()
    {
        return false;
    }

    /// <summary>
    /// Returns false when the previous call came less than 0.2 seconds ago. The timestamp is
    /// updated on every call, even a rejected one, so calls arriving faster than 0.2 seconds apart
    /// keep returning false.
    /// </summary>
    public static bool EatenGold()
    {
        bool canEat = true;
        if (Time.time - _lastEatenGoldTime < 0.2f)
        {
            canEat = false;
        }
        _lastEatenGoldTime = Time.time;
        return canEat;
    }

    /// <summary>
    /// Coroutine that splits goldAmount into pickups worth perItemAmount each, with at least one
    /// and at most five pickups. A pickup is skipped once the scene would hold more than five
    /// Gold-tagged objects. Each pickup is placed on a random bearing at a distance of 1 + 0.15·i
    /// from pos, at the height of pos.
    /// </summary>
    public static IEnumerator DropGold(string itemName, Vector3 pos, int goldAmount, int perItemAmount = 8)
    {
        yield return new WaitForSeconds(0.02f);

        Vector3 itemPos = Vector3.zero;
        Ray ray = default(Ray);
        ray.origin = pos;
        int maxCount = 5;

        float distance = 0f;
        float stepD = 0.3f;

        List<GameObject> goldList = new List<GameObject>();

        GameObject[] golds = FindTag.instance.finds("Gold");
        int nowGoldCount = golds.Length;
        int perAmount = perItemAmount;
        // goldAmount / perAmount is integer division, so a perItemAmount of 0 throws. Example: 20
        // gold at 8 per item gives 2 pickups of 8, and the remaining 4 are not spawned.
        int count = Mathf.FloorToInt(goldAmount / perAmount);
        if (count > maxCount)
        {
            count = maxCount;
        }
        if (count <= 0)
        {
            count = 1;
        }
        for (int i = 0; i < count; i++)
        {
            // The counter starts from the Gold objects already in the scene. With 3 already
            // present, only the first two pickups of this drop are spawned.
            nowGoldCount++;
            if (nowGoldCount > 5)
            {
                continue;
            }
            int goldCount;
            // The strict > sends an exact remainder to the else branch. With 16 gold at 8 per
            // item, the second pickup takes the last 8 and leaves 0.
            if (goldAmount - perAmount > 0)
            {
                goldCount = perAmount;
            }
            else
            {
                goldCount = goldAmount;
            }
            goldAmount -= goldCount;
            if (goldCount <= 0)
            {
                continue;
            }

            yield return new WaitForSeconds(0.03f);
            GameObject itemGo = GamePool.spawn(itemName, true);
            // The object stays inactive while it is being positioned, so it first appears at its
            // final spot.
            itemGo.SetActive(false);
            itemGo.transform.position = Vector3.zero;
            itemGo.transform.rotation = Quaternion.Euler(new Vector3(0, MathUtil.random(0f, 360f), 0f));
            ray.direction = itemGo.transform.forward;
            // The rotation was set just before this line, so forward here is the random bearing,
            // and the spawned object's own axis serves as the ray direction.
            itemPos = ray.GetPoint(i*0.15f+1);

            itemPos.y = pos.y;

            itemGo.transform.position = itemPos;
            itemGo.SetActive(true);
            Gold goldScript = itemGo.GetComponentInChildren<Gold>();
            if (goldScript != null)
            {
                goldScript.gold = goldCount;
            }
            goldList.Add(itemGo);
        }
    }

    public static void ZombieDie(EnemyStatus zombieStatus)
    {
        // Does nothing outside a battle, when no battle scene manager is registered.
        if (SceneTalkManager.instance.battleSceneManager != null)
        {
            SceneTalkManager.instance.battleSceneManager.ZombieDie(zombieStatus);
        }
    }

    /// <summary>
    /// Encrypts with the device DES key unless desEncode is false, then writes the result as UTF-8.
    /// FileMode.Create replaces any existing file. Any exception is logged and turns into a false
    /// return.
    /// </summary>
    public static bool WriteFile(string path, string data, bool desEncode = true)
    {
        FileStream fs = null;
        try
        {

            string endata = string.Empty;
            if (desEncode)
            {
                GameDES des = new GameDES();
                des.Key = getDesDeviceID();
                endata = des.Encrypt(data);
            }
            else
            {
                endata = data;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(endata);

            using (fs = new FileStream(path, System.IO.FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
            return false;
        }
        finally
        {
            try
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message + "\n" + ex.StackTrace);
            }
        }
        return true;
    }


    /// <summary>
    /// Reads the whole file as UTF-8 and always decrypts it with the device key; unlike WriteFile,
    /// there is no flag to skip decryption. A missing file or a failed decrypt is logged and gives
    /// an empty string.
    /// </summary>
    public static string ReadFile(string path)
    {
        string fileData = string.Empty;
        FileStream fs = null;
        try
        {
            using (fs = new FileStream(path, System.IO.FileMode.Open))
            {
                byte[] bytes = new byte[0];

                BinaryReader binaryReader = new BinaryReader(fs);
                binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
                bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                fileData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

            }

            GameDES des = new GameDES();
            des.Key = getDesDeviceID();
            // Side effect: the first file read also runs the one-time pay-channel and
            // recharge-table setup.
            getMobilePhoneType();
            fileData = des.Decrypt(fileData);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
            return string.Empty;
        }
        finally
        {
            try
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message + "\n" + ex.StackTrace);
            }
        }
        return fileData;
    }

    public static void AddLocalContent(List<LocalContentData> localContents)
    {

    }

    /// <summary>
    /// Starting diamonds: 10000 in non-release builds, 10 in release builds.
    /// </summary>
    public static int GetInitDiamond()
    {
        if (GameData.isRelease == false)
        {
            return 10000;

        }
        return 10;
    }

    /// <summary>
    /// Starting gold: 100000 in non-release builds, 100 in release builds.
    /// </summary>
    public static int GetInitGold()
    {
        if (GameData.isRelease == false)
        {
            return 100000;
        }
        return 100;
    }

    //改变按钮的各种状态为同一个状态
    public static void ChangeButtonStatus(UIButton button, string spriteName)
    {
        // An empty sprite name leaves the button untouched. Otherwise all four state sprites get
        // the same image, so the button looks the same in every state, and it is marked selected.
        if (button == null || spriteName == string.Empty)
        {
            return;
        }

        button.normalSprite = spriteName;
        button.pressedSprite = spriteName;
        button.hoverSprite = spriteName;
        button.disabledSprite = spriteName;
        button.selected = true;
    }

    /// <summary>
    /// Resets the scroll view before moving it so that pos is applied from the origin instead of
    /// being added to the previous scroll offset. The view must carry a UIPanel, or setting
    /// clipOffset throws.
    /// </summary>
    public static void ResetScrollView(UIScrollView scrollView, Vector3 pos)
    {
        if (scrollView == null)
        {
            return;
        }
        UIPanel panel = scrollView.GetComponent<UIPanel>();
        scrollView.transform.localPosition = Vector3.zero;
        panel.clipOffset = Vector2.zero;
        scrollView.MoveRelative(pos);
    }

    /// <summary>
    /// Two-level cache: scene name, then a key made from the floored x and z, then the ground point
    /// found for that 1×1 cell.
    /// </summary>
    private static  HashMap _roadPositionMap = new HashMap();
    /// <summary>
    /// Returns the Road surface point below origin and caches it per scene and per 1-unit XZ cell.
    /// Every later query inside the same cell returns the first point found, including that point's
    /// x and z.
    /// </summary>
    public static Vector3 getRoadPosition(Vector3 origin) {
      //哈希map的原理:这里是判断.这个XZ平面它是否已经比算过了这个高度.要是就直接取值
        String level = Application.loadedLevelName;
        HashMap levelMap = (HashMap)_roadPositionMap.get(level);
        if (levelMap==null){
            _roadPositionMap.put(level,(levelMap = new HashMap()));
        }

        float x = Mathf.Floor(origin.x);
        float z = Mathf.Floor(origin.z);
        // Example: origin (3.7, 0, -1.2) floors to 3 and -2 and gives the key "3--2".
        String keyStr = x+"-"+z;

        //只是取值
        if (levelMap.contains(keyStr))
        {
            return (Vector3)levelMap.get(keyStr);
        }
        
        //射线的起点
        Vector3 rayStart = origin;

        // The ray starts 10 above origin and is 20 long, so it finds road surfaces between 10
        // above and 10 below origin, on the Road layer only.
        rayStart.y += 10;

        //射线
        RaycastHit hit = new RaycastHit();

        LayerMask _viewMask = (1 << LayerMask.NameToLayer("Road"));
      //射线判断是不是射中了路
        if (Physics.Raycast(rayStart, -Vector3.up, out hit, 20, _viewMask)) {
            //设置射线的落地位置
            Vector3 wPos = hit.point;
            levelMap.put(keyStr, wPos);
            return wPos;
        } 
        // A miss is cached as Vector3.zero too, so the same cell keeps returning the origin point
        // without casting again.
        Vector3 v3And0 = new Vector3(0,0,0);
        levelMap.put(keyStr, v3And0);
        return v3And0;
    }
    //击中的方向检测.以后可能会用到
    public static RaycastHit GetBulletHit(Vector3 origin, Vector3 direction, bool originGoBack = true, bool xzPlane = true) {
        // Casts up to 10 units against world, zombie, wall, item, ground and road layers. On a
        // miss the returned RaycastHit is a default value whose collider is null, so callers must
        // check it.
        if (_bulletHitLayerValue == 0) {
            _bulletHitLayerValue = (1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("zombie") | 1 << LayerMask.NameToLayer("Wall") | 1 << LayerMask.NameToLayer("damagableWall") | 1 << LayerMask.NameToLayer("damagableItem") | 1 << LayerMask.NameToLayer("ground") | 1 << LayerMask.NameToLayer("Road")); 
        }
        if (xzPlane)
        {
            // With xzPlane set, the shot is flattened to horizontal before anything else uses the
            // direction.
            direction.y = 0;
        }

        if (originGoBack)
        {
            // Ray normalizes its direction, so the origin moves back exactly 1 unit along the
            // possibly flattened direction. This lets the cast catch a target that overlaps the
            // shooter.
            origin = new Ray(origin, -direction).GetPoint(1);
        }
        //关于射线内容的字段
        RaycastHit hit = new RaycastHit();
        
        if (Physics.Raycast(origin, direction.normalized,out hit, 10, _bulletHitLayerValue))
        {

        }
        return hit;
    }

    // 击飞,简介说明这个函数
    public static float FlyDropBack(GameObject go)
    {
        // Tweens the object down to the road point below it plus 0.2, with a bouncing ease, and
        // returns the tween duration. It returns 0 when the object is null or already at or below
        // that point.
        Vector3 targetPos, currentPos;
        float forceSpeed = 50;
        float duration;
        if (go == null)
        {
            return 0;
        }
        currentPos = go.transform.position;
        targetPos = getRoadPosition(currentPos);
        targetPos.y += 0.2f;
        float height = currentPos.y - targetPos.y;
        if (height <= 0)
        {
            return 0;
        }
        // Example: a drop of 5 units takes 5 / 50 + 1.2 = 1.3 seconds, so the fixed 1.2 seconds
        // dominates short falls.
        duration = height / forceSpeed + 1.2f;
        TweenParms parms = new TweenParms();
        parms.Prop("position", targetPos);
        parms.Ease(EaseType.EaseOutBounce);
        parms.Loops(1, LoopType.Incremental);
        parms.Delay(0);
        HOTween.To(go.transform, duration, parms);
        return duration;
        
    }

    // 击退
    public static void ForceBack(GameObject go, Vector3 direction, float speed, float distance, float flyHeight = 0)
    {
        // A zero speed or a null object does nothing. Otherwise the object slides to the clipped
        // target from GetDirectionDistancePosition.
        if (go == null || speed == 0)
        {
            return;
        }
        Vector3 targetPos = GetDirectionDistancePosition(go, direction, distance, flyHeight);
        TweenParms parms = new TweenParms();
        parms.Prop("position", targetPos);
        parms.Ease(EaseType.EaseOutCubic);
        parms.Loops(1, LoopType.Incremental);
        parms.Delay(0);
        // With SpeedBased on, the value passed to HOTween.To as a duration is read as units per
        // second, so a longer push takes longer.
        parms.SpeedBased(true);
        HOTween.To(go.transform, speed, parms);
    }

    // 击飞
    public static float FallBack(GameObject go, Vector3 direction, float speed, float distance, float heightPercent = 0.3f, bool isHalf = false)
    {
        // Moves the object along an arc toward the clipped target and returns the horizontal
        // distance actually covered. It returns 0 when that distance is under 0.5 or the arc has
        // fewer than 3 points.
        if (go == null || speed == 0)
        {
            Debug.Log("go is null or speed is zero:" + go + " speed:" + speed);
            return 0;
        }

        Vector3 currentPos = go.transform.position;
        Vector3 targetPos = GetDirectionDistancePosition(go, direction, distance);
        // distance is recomputed from the clipped target, so a wall can shorten the arc. Example:
        // a requested 4 with heightPercent 0.3 gives an arc 1.2 high when nothing blocks it.
        distance = MathUtil.distanceXZ(currentPos, targetPos);
        float height = distance * heightPercent;
        float[] rates = GameUtil.simulateGravitySplitTime();

        if (distance < 0.5f)
        {
            return 0;
        }
        Vector3[] path = GameUtil.getSinPath(currentPos, targetPos, height, isHalf);
        if (path.Length < 3)
        {
            Debug.Log("path.Length < 3");
            return 0;
        }
        // Total flight time is distance over speed. Each segment gets the fraction rates[i] of
        // that time, so rates needs at least as many entries as path or the loop throws.
        float time = distance / speed;
        Sequence sequence = new Sequence();
        for (int i = 0; i < path.Length; i++)
        {
            sequence.Append(HOTween.To(go.transform, rates[i]*time, new TweenParms().Prop("position", path[i])));
        }
        sequence.Play();
        return distance;
    }

    //根据当前方向和距离从原点
    public static Vector3 GetDirectionDistancePosition(GameObject go, Vector3 direction, float distance, float flyHeight = 0)
    {
        // Returns the point distance along direction from the object, pulled back in front of the
        // first obstacle. Returns Vector3.zero for a null object and the current position for a
        // zero distance.
        if (go == null)
        {
            return Vector3.zero;
        }
        if (distance == 0)
        {
            return go.transform.position;
        }
        Vector3 origin = go.transform.position;
        if (flyHeight <= 0)
        {
            // Ground knockbacks cast at height 0.1 and flatten the direction. Only a positive
            // flyHeight keeps the object's own height and vertical aim.
            origin.y = 0.1f;
        }

        RaycastHit hit;
        Ray ray = new Ray(origin, direction);
        float radius = 0;
        CapsuleCollider capsuleCollider = go.GetComponent<CapsuleCollider>();
        if (capsuleCollider != null)
        {
            radius = capsuleCollider.radius * go.transform.localScale.x;
        }
        // The cast is lengthened by the capsule radius, scaled by localScale.x, so an obstacle
        // just past the goal still stops the body edge. Example: radius 0.5 and distance 3 cast
        // 3.5 units.
        distance += radius;
        if (_directionHitLayerValue == 0)
        {
            _directionHitLayerValue = (1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("zombie") |
                                   1 << LayerMask.NameToLayer("Wall") | 1 << LayerMask.NameToLayer("damagableWall") |
                                   1 << LayerMask.NameToLayer("damagableItem") |
                                   1 << LayerMask.NameToLayer("otherPlayer") |
                                   1 << LayerMask.NameToLayer("ground") | 1 << LayerMask.NameToLayer("Road"));
        }
        if (flyHeight <= 0)
        {
            direction.y = 0;
        }

        hit = new RaycastHit();
        ray = new Ray(origin, direction);
        if (Physics.Raycast(ray, out hit, distance, _directionHitLayerValue))
        {
            float hitDistance = MathUtil.distanceXZ(hit.point, origin);
            // On a hit, the target backs off 1.3 radii from the horizontal hit distance. Example:
            // a hit at 2 with radius 0.5 gives 2 - 0.65 = 1.35, and a result at or below 0 keeps
            // the object where it is.
            distance = hitDistance - radius * 1.3f;
            if (distance <= 0)
            {
                return go.transform.position;
            }

        }
        // With no hit, the returned point includes the added radius. For ground casts its y is the
        // fixed 0.1.
        return ray.GetPoint(distance);
    }

    // 当前关卡是否战斗结束
    public static bool isBattleFinished
    {
        // Forwards to SceneTalkManager, which must exist when this is read.
        get { return SceneTalkManager.instance.isBattleFinished; }
    }

    /**
	 * 计算解锁地图需要的钻石数量
	 * @param curSceneID 当前场景ID
	 * @param needLockSceneID 要开启的场景ID
	 * @return 
	 * 
	 */
    public static int GetUnlockMapDiamond(int curSceneID, int needLockSceneID)
    {
        // Cost is (needLockSceneID - curSceneID + 1) times the base price. Example: from scene 3
        // to scene 5 at a base of 10 costs 30. Results at or below 0 become 0.
        Debug.Log("GetUnlockMapDiamond:" + curSceneID + " " + needLockSceneID);
        int baseDiamond = GameConstants.UnLockMapBaseDiamond;
        int diamond = (needLockSceneID - curSceneID + 1)*baseDiamond;
        if (diamond <= 0)
        {
            return 0;
        }
        return diamond;
    }

    /// <summary>
    /// One-time first-launch flow. It clears firstPlayGame and sets a fixed map and scene as the
    /// next battle. It records the current gun, then buys and equips the character's trial gun if
    /// one is set, or keeps the current gun otherwise. It creates a main role that survives scene
    /// loads and loads the Loading scene. It returns true only on the call that found the flag set.
    /// </summary>
    public static bool firstPlayGameGoBattle()
    {
        if (PlayerStoreData.Instance.firstPlayGame)
        {
            PlayerStoreData.Instance.firstPlayGame = false;

            GlobalPlayerInfo global = GlobalPlayerInfo.instance;
            global.currentMapID = 6601;
            global.nextLevelName = "scene_3";
            // The original gun is kept in FirstPlayBuyGunID before being replaced, so it can be
            // told apart from the trial gun afterwards.
            PlayerStoreData.Instance.FirstPlayBuyGunID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
            int tryGunID = PlayerStoreData.Instance.SelectedChar.TryGunID;
            if (tryGunID <= 0)
            {
                tryGunID = PlayerStoreData.Instance.FirstPlayBuyGunID;
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(tryGunID);
            }

            PlayerStoreData.Instance.FirstPlayTryGunID = tryGunID;
            PlayerStoreData.Instance.FirstPlayBattleTime = GameConstants.FirstPlayBattleTime;
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tryGunID;
            GameObject mainRoleGo = SceneTalkUtils.createMainRole(false, 0, 0);
            /**
              *主角硬关联，用于确保切换场景后无损坏
              * */
            if (mainRoleGo.GetComponent<LoadNoDestory>() == null)
            {
                // LoadNoDestory is attached only when missing, so a role that already has it does
                // not get a second copy.
                mainRoleGo.AddComponent<LoadNoDestory>();
            }

            SceneTools.LoadLevel("Loading");

            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Builds the DES key once and caches it. The raw Android device id is stored in
    /// GameData.DeviceID, a fixed 17-character prefix is put in front of it, and the last 8
    /// characters are kept, so the key is always 8 characters long. Example: an id "ABCDEFGHIJ"
    /// gives "CDEFGHIJ"; the prefix only shows through when the id is shorter than 8.
    /// </summary>
    public static string getDesDeviceID()
    {
        if (_deviceID != string.Empty)
        {
            return _deviceID;
        }
        string deviceID = string.Empty;
        string fixedID = "1234asdf-abcd1234";
        deviceID = CallAndroidMethod("GetDeviceID");
        GameData.DeviceID = deviceID;
        deviceID = fixedID + deviceID;
        deviceID = deviceID.Substring(deviceID.Length - 8);
        _deviceID = deviceID;
        return deviceID;
    }

    /// <summary>
    /// Not cached: each call builds a new id from the current time in milliseconds followed by a
    /// random number from 100 to 998.
    /// </summary>
    public static string getIosDeviceID()
    {
        string deviceID = "";
        System.Random r = new System.Random();
        int rInt = r.Next(100, 999);
        deviceID = TimeUtil.currentTimeMillis().ToString() + rInt.ToString();
        Debug.Log("~~~~~iosDeviceId:" + deviceID);
        return deviceID;
    }

    public static void getMobilePhoneType()
    {
        getiPhoneOriPad();
        // The body runs once per process. It loads the channel resources, optionally remaps the
        // channel from the SIM operator, then sets the operator code and recharge tables, in that
        // order, so both follow the final channel.
        if (_mobileType == string.Empty)
        {
            string payType = "1";
            // The text of a TextAsset resource is converted to a string by concatenation and
            // parsed as an int. Values of 0 or below leave the current channel unchanged.
            int sdkType = StringUtil.chgInt((TextAsset)SceneTools.LoadResources("PayChannel") + "");



            if (sdkType > 0)
            {
                GlobalPlayerInfo.instance.payChannel = (IAPPlugin)sdkType;
            }

            //动态可配置的sdk充值优先级取值
            int sdkTypePayOnly = StringUtil.chgInt((TextAsset)SceneTools.LoadResources("PayChannelOnlyPay") + "");

            if (sdkTypePayOnly > 0)
            {
                GlobalPlayerInfo.instance.payChannelOnlyPay = (IAPPlugin)sdkTypePayOnly;

            }
            Debug.Log("得到手机卡类型~ PayChannel.xml =  GlobalPlayerInfo:" + GlobalPlayerInfo.instance.payChannel + "      " + GlobalPlayerInfo.instance.payChannelOnlyPay);

            GameData.PTDesc = (TextAsset)SceneTools.LoadResources("MMChannel") + "";
            GameData.companyName = (TextAsset)SceneTools.LoadResources("Company") + "";
            GameData.Version = (TextAsset)SceneTools.LoadResources("Version") + "";
            Debug.Log("Game Version : " + GameData.Version);

            // Only the UnicomPay channel asks Android for the SIM operator. Answers "1", "2" and
            // "3" set both channel fields to a matching plugin; any other answer keeps UnicomPay.
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.UnicomPay)
            {
                payType = CallAndroidMethod("getMobilePhoneType");

                if (payType == "1")
                {
                    GlobalPlayerInfo.instance.payChannel = IAPPlugin.MobileJDPay;
                    GlobalPlayerInfo.instance.payChannelOnlyPay = IAPPlugin.MobileJDPay;
                }
                else if (payType == "2")
                {
                    GlobalPlayerInfo.instance.payChannel = IAPPlugin.UnicomPay;
                    GlobalPlayerInfo.instance.payChannelOnlyPay = IAPPlugin.UnicomPay;
                }
                else if (payType == "3")
                {
                    GlobalPlayerInfo.instance.payChannel = IAPPlugin.Egame3Pay;
                    GlobalPlayerInfo.instance.payChannelOnlyPay = IAPPlugin.Egame3Pay;
                }
            }

            getMobilePhoneYYS();
            _mobileType = GlobalPlayerInfo.instance.payChannel.ToString();
            Debug.Log("GlobalPlayerInfo.instance.payChannel  : " + GlobalPlayerInfo.instance.payChannel.ToString());
            getCurrentOperators();
            setRechargeMoney();
        }
    }

    /// <summary>
    /// Loads the recharge tables for the SDK named in the SDKname resource. They are applied only
    /// when exactly four arrays come back; otherwise CsConst keeps its current values.
    /// </summary>
    private static void setRechargeMoney()
    {

        string sdkName = (TextAsset)SceneTools.LoadResources("SDKname") + "";

        Debug.Log("~~~~~~~~~~~~~rechargeSDK1:" + sdkName);
        List<int[]> temRechargeList = StaticGameData.GetRechargeData(sdkName);

        if (temRechargeList != null && temRechargeList.Count == 4)
        {
            Debug.Log("~~~~~~~~~~~~~rechargeSDK2:" + sdkName);
            CsConst.PayDiamondForGold = temRechargeList[0];
            CsConst.CommodityDiamondNum = temRechargeList[1];
            // The second array feeds both the commodity diamond counts and the accumulated diamond
            // counts.
            CsConst.AddUpDiamondNum = temRechargeList[1];
            CsConst.CommodityMoneyCh = temRechargeList[2];
            CsConst.CommodityGoldNum = temRechargeList[3];
        } 
        Debug.Log("CsConst.PayDiamondForGold:" + CsConst.PayDiamondForGold.Count());
    }

    private static void getMobilePhoneYYS()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Parses the same Android operator answer used for the channel remap into an int.
                // buyMoney and afterBuyMoney check this value for 2 and 3.
                GameData.simiYYS = StringUtil.chgInt(CallAndroidMethod("getMobilePhoneType"));
            }
        }
        Debug.Log("运营商编码  : " + GameData.simiYYS);
    }

    //设置运营商参数
    private static void getCurrentOperators()
    {
        // Maps the pay channel to an operator id used by GameData. Channels not listed leave
        // currentOperators as it was.
        switch (GlobalPlayerInfo.instance.payChannel)
        {
            case IAPPlugin.UnicomPay:
                GameData.currentOperators = GameConstants.UMGamePayUnicomID;
                break;
            case IAPPlugin.Unicom3Pay:
                GameData.currentOperators = GameConstants.UMGamePayUnicomID;
                break;
            case IAPPlugin.EgamePay:
                GameData.currentOperators = GameConstants.UMGamePayEgameID;
                break;
            case IAPPlugin.Egame3Pay:
                GameData.currentOperators = GameConstants.UMGamePayEgameID;
                break;
            case IAPPlugin.MobileMMPay:
                GameData.currentOperators = GameConstants.UMGamePayMobileID;
                break;
            case IAPPlugin.MobileJDPay:
                GameData.currentOperators = GameConstants.UMGamePayMobileID;
                break;
        }
    }

    public static string CallAndroidMethod(string functionName, params string[] values)
    {
        // Returns an empty string without touching Java when StartAndroid is off.
        if (GameConstants.StartAndroid == false)
        {
            return string.Empty;
        }
        Debug.Log("CallAndroidMethod : " + functionName);
        string returnData = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only the zero-argument form returns the Java string result. With one to four
                // arguments the method is called as void and the result stays empty, and with more
                // than four nothing is called at all.
                switch (values.Length)
                {
                    case 0:
                        returnData = jo.Call<string>(functionName);
                        break;

                    case 1:
                        jo.Call(functionName, values[0]);
                        break;

                    case 2:
                        jo.Call(functionName, values[0], values[1]);
                        break;

                    case 3:
                        jo.Call(functionName, values[0], values[1], values[2]);
                        break;

                    case 4:
                        jo.Call(functionName, values[0], values[1], values[2], values[3]);
                        break;
                }
            }
        }
        return returnData;
    }

    public static bool isPlayerDead(GameObject go)
    {
        // Counts as dead only when the CharacterStatus and its gamingCharData both exist and hp is
        // at or below 0. Any missing piece reads as alive.
        if (go == null)
        {
            return false;
        }

        CharacterStatus status = go.GetComponent<CharacterStatus>();

        if (status == null || status.gamingCharData == null)
        {
            return false;
        }
        if (status.gamingCharData.hp <= 0)
        {
            return true;
        }
        return false;
    }

    //检测是否可闯关
    public static bool IsMapAccessable()
    {
        // Delegates to stored progress for the current map id.
        if (currentMapID == 0) return false;

        return PlayerStoreData.Instance.IsMapAccessable(currentMapID);
    }

    //检测是否闯关成功
    public static bool IsMapFinished()
    {
        // Same 0 guard as the access check, then asks stored progress whether the map was cleared.
        if (currentMapID == 0)
        {
            return false;
        }
        return PlayerStoreData.Instance.IsMapFinished(currentMapID);
    }

    /**
     * 此关卡是否有帮人关
     * */
    public static bool IsHelpDeadExistBattle()
    {
        if (currentMapID == 0)
        {
            return false;
        }
        // Linear search of the configured map ids.
        for (int i = 0; i < GameConstants.HelpDeadExistMapID.Length; i++)
        {
            if (currentMapID == GameConstants.HelpDeadExistMapID[i])
            {
                return true;
            }
        }
        return false;
    } 



    // 用于显示成功提示，如购买，充值等
    public static void ShowSuccess(string msg, bool showUI = true)
    {
        // An empty message is dropped. Others are shown as a top, success-style push.
        if (msg == string.Empty)
        {
            return;
        }
        pushMessage(msg, true, true, showUI);
    }

    public static void pushMessage(string msg, bool top = true, bool successFLG = false, bool showUI = true)
    {
        // Every push is also logged before being handed to PushMessageModule.
        Debug.Log("pushMessage : " + msg);
        PushMessageModule.instance.alert(msg, top, successFLG, showUI);
    }

    /// <summary>
    /// Logs, then shows a blocking alert through AlertModule.
    /// </summary>
    public static void alertMessage(string msg)
    {
        Debug.Log("alertMessage : " + msg);
        AlertModule.instance.alert(msg);
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame, so the players can still be found by
    /// tag until then.
    /// </summary>
    public static void destroyAllPlayers()
    {

        GameObject go = null;
        GameObject[] playerGos = null;
        playerGos = FindTag.instance.finds("Player");
        for (int i = 0; i < playerGos.Length; i++)
        {
            go = playerGos[i];
            if (go == null)
            {
                continue;
            }
            GameObject.Destroy(go);

        }
    }

    // 获取当前地图主角玩家
    public static GameObject getMainPlayer(bool now = false)
    {
        // Returns the tagged player whose PlayerController has isMain set. Without one, it returns
        // the first tagged object even if that entry is null or has no controller, and null when
        // none are tagged.
        PlayerController playerController = null;
        GameObject go = null;
        GameObject[] playerGos = FindTag.instance.finds("Player", now);
        for (int i = 0; i < playerGos.Length; i++)
        {
            go = playerGos[i];
            if (go == null)
            {
                continue;
            }
            playerController = go.GetComponent<PlayerController>();
            if (playerController == null)
            {
                continue;
            }
            if (playerController.isMain == true)
            {
                return go;
            }
        }
        if (playerGos.Length >= 1)
        {
            return playerGos[0];
        }
        return null;
    }


    //获取死亡的Player
    public static List<PlayerController> getDeadPlayer()
    {
        // Uses CharacterStatus.CurrentHp, not gamingCharData.hp as isPlayerDead does. It always
        // returns a new list, which is empty when nobody is dead.
        PlayerController playerController = null;
        List<PlayerController> deadPlayerControllerList = null;
        GameObject go = null;
        GameObject[] playerGos = FindTag.instance.finds("Player");

        CharacterStatus characterStatus = null;
        deadPlayerControllerList = new List<PlayerController>();
        for (int i = 0; i < playerGos.Length; i++)
        {
            go = playerGos[i];
            if (go == null)
            {
                continue;
            }
            playerController = go.GetComponent<PlayerController>();
            if (playerController == null)
            {
                continue;
            }

            characterStatus = go.GetComponent<CharacterStatus>();
            if (characterStatus == null)
            {
                continue;
            }

            if (characterStatus.CurrentHp <= 0)
            {
                deadPlayerControllerList.Add(playerController);
            }
        }

        return deadPlayerControllerList;
    }

    /// <summary>
    /// 判断跨天
    /// </summary>
    /// <returns></returns>
    public static bool CheckNewDay()
    {
        // Compares calendar dates of the stored sign time and the network time. Any parse or
        // network exception returns false, so a failure never counts as a new day.
        try
        {
            DateTime lastTime = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
            DateTime nowTime = NetTime.NTPTimeClient.GetInternetTime();
            if (nowTime.Date > lastTime.Date)
            {
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 是否今日第一次
    /// </summary>
    /// <returns></returns>
    public static bool CheckFirstTimeToday()
    {
        // True only while no endless run has been recorded today.
        if (PlayerStoreData.Instance.EndlessTimesToday == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否第一次开始生存模式 
    /// </summary>
    /// <returns></returns>
    public static bool CheckFirstTimeInCareer()
    {
        // True only while the lifetime endless count is still 0.
        if (PlayerStoreData.Instance.ChallengeEndlessTimes == 0)
        {
            return true;
        }
        return false;
    }

    //刷新选择英雄界面金币
    public static void refreshMoney()
    {
        // Does nothing unless the hero selection module is alive.
        if (SelectHeroModule.instance != null)
        {
            SelectHeroModule.instance.changeMoney();
        }
    }

    // 修改武器重量
    public static void changeGunWeight(GameObject player, WeaponData data)
    {
        // A null player throws; a player without CharacterStatus is skipped.
        CharacterStatus status = player.gameObject.GetComponent<CharacterStatus>();
        if (status != null)
        {
            status.GunWeightSpeed = data.weight;
        }
    }

    // 战斗内换枪
    public static GameObject changeWeapon(int gunId)
    {
        // Returns null outside a battle.
        BattleSceneManager battleSceneManager = SceneTalkManager.instance.battleSceneManager;
        if (battleSceneManager != null)
        {
            return battleSceneManager.changeWeapon(gunId);
        }

        return null;
    }

    /// <summary>
    /// Deletes only the files directly inside the folder; subfolders and the folder itself stay. A
    /// missing folder throws DirectoryNotFoundException.
    /// </summary>
    public static void deleteFile(string strPath)
    {
        //遍历文件夹
        if (Directory.GetFiles(strPath).Length > 0)
        {
            foreach (string deleteStrPath in Directory.GetFiles(strPath))
            {
                File.Delete(deleteStrPath);
            }
        }
    }

    /// <summary>
    /// 删除指定文件
    /// </summary>
    /// <param name="strPath"></param>
    /// <returns></returns>
    public static bool deleteAppointFile(string strPath)
    {
        // Returns true whether or not the file existed.
        Debug.Log("deleteAppointFile strPath:" + strPath);
        if (File.Exists(strPath))
        {
            File.Delete(strPath);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the displayed achievement list. The current level of every series that has a
    /// finished achievement is shown first, then the next goal for each series. The series key is
    /// ShowID, and achievement ids are looked up as ShowID·10 + level.
    /// </summary>
    public static void InitAchieveInfoItem() 
	{
        GameData.AllShowAchieveItem = new List<AchieveData>();

        GameData.achievements = new List<Achievement>();
        Dictionary<int, int> hasFinish = new Dictionary<int, int>();
        List<AchieveData> allAchieve = PlayerStoreData.Instance.achieveData.achieveData;
        // Finished records sorted newest first; a FinishTime that cannot be parsed throws here.
        var tResult = from m in allAchieve
                      where (m.State == TaskState.Finished) orderby DateTime.Parse(m.FinishTime) descending
                      select m;
        List<AchieveData> tResultToListD = new List<AchieveData>(tResult);
        foreach (AchieveData item in tResultToListD)
        {
            Achievement tAchieve = StaticGameData.GetAchievement(item.AchieveId);

            // Only the first, most recent finished record per series is kept, so its Level counts
            // even if an older record had a higher one.
            if (tAchieve != null && !hasFinish.ContainsKey(tAchieve.ShowID))
            {
                hasFinish.Add(tAchieve.ShowID, tAchieve.Level);
            }
        }

        List<int> tAchievementIndexs = new List<int>();
        List<int> tShowIndex = new List<int>();
        foreach (Achievement item in StaticGameData.AchievementList)
        {
            if (hasFinish.ContainsKey(item.ShowID) && !tShowIndex.Contains(item.ShowID))
            {
                // Example: series 3 last finished at level 2 queues achievement 33. If 33 does not
                // exist, the series gets no next goal and only its level-2 entry is shown.
                Achievement tAchieve = StaticGameData.GetAchievement(item.ShowID * 10 + hasFinish[item.ShowID] + 1);
                if (tAchieve != null)
                {
                    tAchievementIndexs.Add(tAchieve.Index);
                    tShowIndex.Add(tAchieve.ShowID);
                }
            }
            else if (!tShowIndex.Contains(item.ShowID))
            {
                // Series with nothing finished start at level 1, for example id 41 for series 4.
                Achievement tAchieve = StaticGameData.GetAchievement(item.ShowID * 10 + 1);
                if (tAchieve != null)
                {
                    tAchievementIndexs.Add(tAchieve.Index);
                    tShowIndex.Add(tAchieve.ShowID);
                }
            }
        }
        foreach (int item in hasFinish.Keys)
        {
            // Finished entries follow the dictionary's enumeration order, not the static list
            // order.
            int index = item * 10 + hasFinish[item];
            Achievement tAchievement = StaticGameData.GetAchievement(index);
            AchieveData tAchieveData = PlayerStoreData.Instance.achieveData.TryGetAchieveData(index);
            GameData.achievements.Add(tAchievement);
            GameData.AllShowAchieveItem.Add(tAchieveData);
        }

        foreach (int item in tAchievementIndexs)
        {
            Achievement tAchievement = StaticGameData.GetAchievement(item);
            AchieveData tAchieveData = PlayerStoreData.Instance.achieveData.TryGetAchieveData(item);
            GameData.achievements.Add(tAchievement);
            GameData.AllShowAchieveItem.Add(tAchieveData);
        }
    }

    /// <summary>
    /// Calls gamePointCountHandler on the current Android activity. Failures are only logged.
    /// </summary>
    public static void gamePointHandle(string pointStateStr)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("gamePointCountHandler", pointStateStr);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Two-argument form that calls gamePointDescHandler with the point state and the item
    /// description.
    /// </summary>
    public static void gamePointHandle(string pointStateStr, string itemDesc)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("gamePointDescHandler", pointStateStr, itemDesc);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Each call makes a new AddUpChongZhi to hand out the items for the given index. Errors are
    /// logged.
    /// </summary>
    public static void getChongZhiGift(int index)
    {
        try
        {

            AddUpChongZhi addUpChongZhi = new AddUpChongZhi();
            addUpChongZhi.GetAllChongZhiItem(index);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Sends GameData.DeviceID, which getDesDeviceID fills, so the key must be built before this
    /// request carries a real id.
    /// </summary>
    public static void getUserNickName()
    {
        try
        {
            NickNameGetSendBean bean = new NickNameGetSendBean();
            bean.cmd = "getUserNickName";
            bean.id = GameData.DeviceID;
            GameData.socket.send(bean);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
        }
    }

    // 只用于充值钻石的方法 充钻石界面
    public static void showMoneyPurchasePanel(bool moneyType,string goodsName,string goodsDesc,bool showFlag = true)
    {
        // Always offers the last entry of CommodityMoneyCh; an empty table passes -1.
        GameData.isNormalBuyMoney = false;

        GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 1;
        BattleConversionModule.instance.rechargeGoodsCall(GameData.alertSDKMoney, moneyType, goodsName, goodsDesc, showFlag);
    }

    // 购买界面关闭的时候需要判断这场战斗的状态，来调用unpause方法
    public static void panelUnLock()
    {
        // Runs when a purchase panel closes without paying. Shop purchases reset the type, and
        // battle purchases also unpause. Born and SelectHeroBuyMoney keep their type, so
        // afterBuyMoney can still complete them; the hero case only restores rotation.
        if (GameData.buyTypeGlobal == BuyType.Null)
        {
            return;
        }

        switch (GameData.buyTypeGlobal)
        {
            case BuyType.ShopGuiBuyMoney:
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.BattleSenceBuyeMoney:
                SceneTalkManager.instance.battleSceneManager.PauseGame(false);
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.Born:
                break;
            case BuyType.SelectHeroBuyMoney:
                GoWorkRotateHero();
                break;
        }
    }

    // 填充参数，调用SDK的方法，弹出购买
    public static void buyMoney(bool moneyType, string goodsName, string goodsDesc, bool showFlag = true)
    {
        // Picks the goods index from the end of CommodityMoneyCh. Later checks override earlier
        // ones: with 5 entries, the default is 4, LolitaGift gives 2, SlayerGift gives 3, and
        // WenNiGift gives 4.
        Debug.Log("运营商编码  : " + GameData.simiYYS);
        GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 1;
        if ((GameData.simiYYS == 2) || (GameData.simiYYS == 3))
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 1;  //联通或者电信卡
        }
        if (GameData.buyTypeGlobal == BuyType.LolitaGift)
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 3;  //萝莉
        }
        if (GameData.buyTypeGlobal == BuyType.SlayerGift)
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 2;  //杀手
        }
        if (GameData.buyTypeGlobal == BuyType.WenNiGift)
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 1;
        }
        
        if (rechargeTopMoney())
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 1;
        }

        BattleConversionModule.instance.rechargeGoodsCall(GameData.alertSDKMoney, moneyType, goodsName, goodsDesc, showFlag);
    }

    // 付款之后的回调方法
    public static void afterBuyMoney() 
	{
        // Payment callback. It runs the action for the stored purchase type and resets the type to
        // Null in every case, including unknown ones. For SIM operator 2 or 3 it first moves the
        // goods index to the second-to-last entry.
        if (GameData.buyTypeGlobal == BuyType.Null)
        {
            return;
        }


        Debug.Log("运营商编码  : " + GameData.simiYYS);
        if ((GameData.simiYYS == 2) || (GameData.simiYYS == 3))
        {
            GameData.alertSDKMoney = CsConst.CommodityMoneyCh.Length - 2;  //联通或者电信卡
        }
        switch (GameData.buyTypeGlobal)
        {
            // 付款成功回调 
            case BuyType.LolitaGift:
                LolitaGiftModule.instance.buyLolitaGift();
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.SlayerGift:
                SlayerGiftModule.instance.buySlayerGift();
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.WenNiGift:
                WenNiGiftModule.instance.buyWenNiGift();
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.Weapon:  // 购买武器
                LevelTaskMission1Module.instance.LevelTaskBuyItem();
                GameData.buyTypeGlobal = BuyType.Null;
				break;
			case BuyType.BuyTryOutGun: // 购买试玩武器
				Debug.Log ("see release OverlayPanelGUI.buyTryOutGun");
                WeaponTSModule.instance.buyGunFromZhiFu();
                GameData.buyTypeGlobal = BuyType.Null;
				break;
			case BuyType.Born: // 复活调用
				Debug.Log("支付后回调复活");
                ResurrectionModule.instance.resurrectionPlayer(null);
                GameData.buyTypeGlobal = BuyType.Null;
                break;
			case BuyType.BattleSenceBuyeMoney:  // 战斗中其他购买界面回调返回
                SceneTalkManager.instance.battleSceneManager.PauseGame(false);
                GameData.buyTypeGlobal = BuyType.Null;
                break;
			case BuyType.UpLevelQuick:      // 快速升级
				// Diamonds are charged and saved only when fastLevel succeeds. The price is read
				// from Level after fastLevel has run.
				if (PlayerStoreData.Instance.fastLevel())
				{
					PlayerStoreData.Instance.setDiamond(-StaticGameData.GetLevelDiamond(PlayerStoreData.Instance.Level), PlayerStoreData.ConsumptionType.UpLevelQuick, "快速升级"+PlayerStoreData.Instance.Level);
					PlayerStoreData.Instance.SaveData();
					CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("FastLevelUp"),true,false,true);
				}
                GameData.buyTypeGlobal = BuyType.Null;
				break;
			case BuyType.ShouChongGift: //首冲大礼
				GetShouChongGift();
                GameData.buyTypeGlobal = BuyType.Null;
				break;
			case BuyType.XuanGuanTuiJianGun: //选关推荐枪购买
				LevelTaskStartModule.instance.buyXuanGuanTuiJianGun(true);
                GameData.buyTypeGlobal = BuyType.Null;
				break;
            case BuyType.SelectHeroBuyMoney:  // 英雄头像界面购买角色战斗中付钱结束回调
                GameData.eventHandleFunction.buyHeroCallBack();
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.BuyGiftPackage: // 训练营购买回调
                GiftTaskModule.instance.buyItemSuccess();
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            case BuyType.UnlockEndlessDiamond: // 钻石解锁无尽模式回调
                if (GameData.allFunctionBtnClick != null)
                {
                    GameData.allFunctionBtnClick.diamondUnlockEndlessCallBack();
                }
                GameData.buyTypeGlobal = BuyType.Null;
                break;
            default:
                GameData.buyTypeGlobal = BuyType.Null;
                break;
        }
    }

    /// <summary>
    /// Finds the event's backing delegate on c by reflection and removes each handler through the
    /// public event on T. If T has no public event with that name, GetEvent returns null and the
    /// call throws.
    /// </summary>
    public static void RemoveEvent<T>(T c, string name)
    {
        Delegate[] events = GetObjectEventList(c, name);
        if (events == null)
        {
            return;
        }
        foreach (Delegate d in events)
        {
            typeof(T).GetEvent(name).RemoveEventHandler(c, d);
        }
    }

    /// <summary>
    /// 获取指定对象事件列表
    /// </summary>
    /// <param name="p_Object">类型为GameObject,Component</param>
    /// <param name="p_EventName">事件名字，UICamera类中的OnKey，它是一个UICamera.KeyCodeDelegate,不用追加Propertyname [with_]</param>
    public static Delegate[] GetObjectEventList(object p_Object, string p_EventName)
    {
        // A field-like event compiles to a field with the same name, which is why GetField can
        // find it. The search uses the runtime type and covers public, non-public, instance and
        // static fields. It returns null when the field is missing or not a delegate.
        System.Reflection.FieldInfo field = p_Object.GetType().GetField(p_EventName, System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        if (field == null)
        {
            return null;
        }
        object obj = field.GetValue(p_Object);
        if (obj != null && obj is Delegate)
        {
            Delegate e = (Delegate)obj;
            return e.GetInvocationList();
        }
        else
        {
            return null;
        }
    }

    // 用于判断推荐枪的方法
    public static WeaponData ShowTuiJianWeapon()
    {
        // The digits after the first two of the map id must be exactly "2" or "4": 102 and 104
        // pass, 1012 does not. An id shorter than two digits throws.
        string id = GameData.CurrentSenceMapID.ToString();
        if (id.Substring(2) != "2" && id.Substring(2) != "4")
        {
            return null;
        }

        bool existActress = false;
        // Characters 1 to 3 must exist in charData. When any of them is locked, maps ending in 4
        // recommend nothing.
        if (PlayerStoreData.Instance.charData[1].isLocked || // 是否有角色没解锁
            PlayerStoreData.Instance.charData[2].isLocked ||
            PlayerStoreData.Instance.charData[3].isLocked)
        {
            existActress = true;
        }

        if (id.Substring(2) == "4" && existActress)
        {
            return null;
        }

        WeaponData result = null;
        List<WeaponData> weaponList = StaticGameData.GetCharacterWeaponData(PlayerStoreData.Instance.selectedCharID);

        // Maps whose id starts with 1 or 2 first push the level's recommended gun when it is not
        // owned and the current character can use it.
        if (id.Substring(0, 1) == "1" || id.Substring(0, 1) == "2") // 关卡1-1 或 关卡1-2 推荐霰弹枪
        {
            if (PlayerStoreData.Instance.HasGun(GameData.guanQiaTuijianGunID) == false)
            {
                foreach (WeaponData weapon in weaponList)
                {
                    if (weapon.id == GameData.guanQiaTuijianGunID)
                    {
                        result = weapon;
                        GameData.tuijianGunId = result.id;
                        return result;
                    }
                }
            }
        }
        // Fallback: the first unowned gun in list order that is flagged as recommended and unlocks
        // no more than 5 levels above MaxLevel.
        foreach (WeaponData weapon in weaponList)
        {
            if (PlayerStoreData.Instance.HasGun(weapon.id))
            {
                continue;
            }

            if (weapon.tuijian == 0)
            {
                continue;
            }

            CharacterArmData item = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
            if (weapon.LevelLock - PlayerStoreData.Instance.MaxLevel > 5)
            {
                continue;
            }
            Debug.Log("ShowTuiJianWeapon 推荐武器:" + weapon.id);
            result = weapon;
            break;
        }
        if (result != null)
        {
            GameData.tuijianGunId = result.id;
        }
        return result;
    }

    /// <summary>
    /// Same choice as ShowTuiJianWeapon without the map-id gate or the locked-character rule.
    /// </summary>
    public static WeaponData ShowTuiJianWeaponOther()
    {
        WeaponData result = null;
        List<WeaponData> weaponList = StaticGameData.GetCharacterWeaponData(PlayerStoreData.Instance.selectedCharID);
        if (PlayerStoreData.Instance.HasGun(GameData.guanQiaTuijianGunID) == false)
        {
            foreach (WeaponData weapon in weaponList)
            {
                if (weapon.id == GameData.guanQiaTuijianGunID)
                {
                    result = weapon;
                    GameData.tuijianGunId = result.id;
                    return result;
                }
            }
        }

        foreach (WeaponData weapon in weaponList)
        {
            if (PlayerStoreData.Instance.HasGun(weapon.id))
            {
                continue;
            }

            if (weapon.tuijian == 0)
            {
                continue;
            }

            CharacterArmData item = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
            if (weapon.LevelLock - PlayerStoreData.Instance.MaxLevel > 5)
            {
                continue;
            }
            result = weapon;
            break;
        }
        if (result != null)
        {
            GameData.tuijianGunId = result.id;
        }
        // When nothing is found, the log shows the previous tuijianGunId, because it is only
        // overwritten on a match.
        Debug.Log("ShowTuiJianWeaponOther 推荐武器:" + GameData.tuijianGunId);
        return result;
    }

    //判断是否需要新引导
    public static bool isFinishGuide()
    {
        // A null guide list counts as finished. Maps 101, 102 and 103 each need their own guide id
        // recorded before this returns true.
        if (PlayerStoreData.Instance.guideIdentifierList == null)
        {
            return true;
        }
        if (GameData.CurrentSenceMapID == 101 && !PlayerStoreData.Instance.guideIdentifierList.Contains(GuideIdentifier.UpgradeWeapon))
        {
            return false;
        }
        if (GameData.CurrentSenceMapID == 102 && !PlayerStoreData.Instance.guideIdentifierList.Contains(GuideIdentifier.BuySkillOperation))
        {
            return false;
        }
        if (GameData.CurrentSenceMapID == 103 && !PlayerStoreData.Instance.guideIdentifierList.Contains(GuideIdentifier.LearnInnate))
        {
            return false;
        }
        return true;
    }



    //选关界面关闭购买英雄NGUI处理
    public static void GoWorkRotateHero()
    {
        // Only acts in the SelectHero scene, and only when the event handler is set.
        if (Application.loadedLevelName == "SelectHero" && GameData.eventHandleFunction != null)
        {
            GameData.eventHandleFunction.SetActiveRotate(true);
        }
    }



    //领取首充礼包
    public static void GetShouChongGift()
    {
        // Claims both gift tiers, index 1 first and then 0. It then marks the gift as taken with
        // type 2, saves, confirms to the player and closes the gift panel if it is open.
        Debug.Log("领取首冲礼包");
		getChongZhiGift (1);
		getChongZhiGift (0);
        PlayerStoreData.Instance.ShouChongGiftType = 2;
        PlayerStoreData.Instance.SaveData();
        ShowSuccess(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChongSuccess"));
        if (GameData.addUpChongZhi != null)
        {
            GameData.addUpChongZhi.CloseAddUpChongZhi();
        }
    }

    //渲染角色相关
    //当 shootDelay 为0 时表示just show
    public static void ShowRenderTextureRole(GameObject topLeft, GameObject bottomRight,int charId,int gunId,bool tryGun,float shootDelay = 0.0f)
    {
        // Silently does nothing when the render-to-texture helper is not set.
        if (GameData.heroRenderToTexture == null) return;

        GameData.heroRenderToTexture.Show(topLeft, bottomRight, charId, gunId,tryGun,shootDelay);

    }
    public static void HideAllRenderTextureRole()
    {
        if (GameData.heroRenderToTexture == null) return;

        // Relies on each Hide call lowering showCount; otherwise the loop would not end.
        while (GameData.heroRenderToTexture.showCount > 0)
            GameData.heroRenderToTexture.Hide();
    }

    public static void HideRenderTextureRole()
    {
        if (GameData.heroRenderToTexture == null) return;

        GameData.heroRenderToTexture.Hide();
    }
    //粒子开始特效
    public static void PlayParticle(GameObject go, ParticleSystem[] particles = null)
    {
        // Without an explicit array, it uses the active child particle systems. The renderer is
        // switched on again before playing, which undoes StopRender.
        if (go == null) return;
        if (particles == null)
        {
            particles = go.GetComponentsInChildren<ParticleSystem>();
            Debug.Log("PlayParticle particles is null");
        }

        if (particles == null || particles.Length == 0)
        {
            return;
        }
        ParticleSystem particle;
        for (int i = 0; i < particles.Length; i++)
        {
            particle = particles[i];
            if (particle == null) continue;
            particle.GetComponent<Renderer>().enabled = true;
            particle.Play();
        }
    }

    //渲染器暂停
    public static void StopRender(Renderer[] renders)
    {
        // Disables each renderer and skips null entries; empty or null arrays do nothing.
        if (renders == null || renders.Length == 0)
        {
            return;
        }
        Renderer render;
        for (int i = 0; i < renders.Length; i++)
        {
            render = renders[i];
            if (render == null) continue;
            render.enabled = false;
        }
    }

    //渲染器开启
    public static void StartRender(Renderer[] renders)
    {
        // The inverse of StopRender: null entries are skipped and each remaining renderer is
        // enabled.
        if (renders == null || renders.Length == 0)
        {
            return;
        }
        Renderer render;
        for (int i = 0; i < renders.Length; i++)
        {
            render = renders[i];
            if (render == null) continue;
            render.enabled = true;
        }
    }

    //粒子开始停止
    public static void StopParticle(GameObject go, ParticleSystem[] particles = null)
    {
        // Stops emission only; renderers stay enabled, unlike StopRender.
        if (go == null) return;
        if (particles == null)
        {
            particles = go.GetComponentsInChildren<ParticleSystem>();
            Debug.Log("StopParticle particles is null");
        }

        if (particles == null || particles.Length == 0)
        {
            return;
        }
        ParticleSystem particle;
        for (int i = 0; i < particles.Length; i++)
        {
            particle = particles[i];
            if (particle == null) continue;
            particle.Stop();
        }
    }

	/// <summary>
	/// True when the string parses to today's local date. Null or empty gives false, but text that
	/// cannot be parsed throws, since there is no catch here.
	/// </summary>
	public static bool CheckCommonDate(string timeStr)
	{
		if (!string.IsNullOrEmpty(timeStr))
		{
			DateTime lastCheckDate = System.DateTime.Parse(timeStr);
			if (DateTime.Now.Date == lastCheckDate.Date)
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Ray normalizes dir, so distance is in world units. Example: origin (0,0,0), dir (0,0,2) and
    /// distance 3 give (0,0,3).
    /// </summary>
    public static Vector3 GetDirPosition(Vector3 origin, Vector3 dir, float distance) {
        return new Ray(origin, dir).GetPoint(distance);
    }

    /// <summary>
    /// 直接相减，但是有垂直方向的正负
    /// </summary>
    /// <param name="dirA"></param>
    /// <param name="dirB"></param>
    /// <returns></returns>
    public static float AngleAroundYAxis(Vector3 dirA, Vector3 dirB)
    {
        // Unsigned angle between the two directions flattened to XZ, signed by the y component of
        // the cross product dirA × dirB. Example: forward (0,0,1) to right (1,0,0) gives 1 > 0, so
        // +90. A zero cross product, such as parallel or opposite vectors, takes the negative
        // sign.
        Vector3 v1 = dirA;
        Vector3 v2 = dirB;
        v1.y = 0;
        v2.y = 0;
        float angle = Vector3.Angle(v1, v2);
        return dirA.z * dirB.x - dirA.x * dirB.z > 0 ? angle : -angle;
    }
    
    /// <summary>
    /// 带正负的AngleAroundYAxis
    /// </summary>
    /// <param name="dirA"></param>
    /// <param name="dirB"></param>
    /// <returns></returns>
    public static float AngleAround(Vector3 dirA, Vector3 dirB) {
        // Same sign rule as AngleAroundYAxis, but the angle is measured in 3D with y included.
        float angle = Vector3.Angle(dirA, dirB);
        return dirA.z * dirB.x - dirA.x * dirB.z > 0 ? angle : -angle;
    }

    //检查/是否是两次确认 渠道C类型
    public static bool rechargeTwoAlert()
    {
        // True for the listed pay channels, but only while GameData.isGuid is false.
        if ((GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.LeDong
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.UnicomPay
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Unicom3Pay
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay
            || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileJDPay)
            && GameData.isGuid == false)
        {
            return true;
        }

        return false;
    }
    //联通渠道是否弹冲钻界面
    public static bool rechargeTopMoney()
    {

		if ((GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.WeiPai) &&GameData.isGuid == false)
        {
        }
        return false;

    }
}
