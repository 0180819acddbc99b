UITestWindow = { shown = 0, hidden = 0, ticks = 0 }

function UITestWindow:OnLoad(window) self.loaded = true end
function UITestWindow:OnShow(window) self.shown = self.shown + 1 end
function UITestWindow:OnHide(window) self.hidden = self.hidden + 1 end
function UITestWindow:OnFixedUpdate(window) self.ticks = self.ticks + 1 end
function UITestWindow:OnDestroy(window) self.destroyed = true end
function UITestWindow:OnClick(go) self.clicked = go ~= nil end
function UITestWindow:Compare(x, y) return -1 end

return UITestWindow
